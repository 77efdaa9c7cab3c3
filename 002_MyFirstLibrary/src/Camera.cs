/*
 * Builds a 2D view matrix that centres a followed position on screen, keeps the visible area
 * inside a bounds rectangle, and applies zoom and rotation. Callers set the bounds, then call
 * update each frame with the target position. update copies that position into centre and runs
 * clampCamera, which may move centre and raise zoom. It then rebuilds the transform that
 * getTransform returns. wobble only changes rotation, which takes effect on the next update.
 */
using System;
using Xn = Microsoft.Xna.Framework;
using XGraphics = Microsoft.Xna.Framework.Graphics;
using XInput = Microsoft.Xna.Framework.Input;

namespace MyFirstLibrary
{
    public class Camera
    {
        public Xn.Vector2 centre;
        /// <summary>
        /// Rebuilt only in update, so zoom or rotation changes don't show in it until the next
        /// update call.
        /// </summary>
        private Xn.Matrix transform;
        private XGraphics.Viewport viewport;
        private Xn.Rectangle bounds;
        private Random random = new Random();

        /// <summary>
        /// When true, clampCamera pins the view's bottom edge to bounds.Bottom.
        /// </summary>
        private Boolean floorLocked = false;
        private float zoom = 1f;
        private float rotation = 0f;

        private float rotationSpeed = .1f;
        private float maxRotation = .25f;
        private bool rotateLeft = false;

        public Xn.Matrix getTransform
        {
            get { return transform; }
        }

        public Xn.Rectangle setBounds
        {
            get { return bounds; }
            set { bounds = value; }
        }

        public float getZoom
        {
            get { return zoom; }
            set
            {
                zoom = value;
                // Floor of 0.1; clampCamera may still raise zoom above the value set here so the
                // view fills the bounds.
                if (zoom < .1f) zoom = .1f;
            }
        }

        public float getRotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Camera(XGraphics.Viewport newViewport)
        {
            viewport = newViewport;
        }

        public Camera (XGraphics.Viewport newViewport, Boolean lockCameraToFloor)
        {
            viewport = newViewport;
            floorLocked = lockCameraToFloor;
        }

        public void update(Xn.Vector2 position)
        {
            centre.X = position.X;
            centre.Y = position.Y;
            clampCamera();
            // Order matters: move centre to the origin, rotate and scale about it, then move the
            // origin to the viewport middle. With an 800x480 viewport, zoom 2 and centre (100,50),
            // world point (100,50) lands at (400,240) and (110,50) at (420,240).
            transform = Xn.Matrix.CreateTranslation(new Xn.Vector3(-centre.X, -centre.Y, 0)) *
                        Xn.Matrix.CreateRotationZ(rotation) *
                        Xn.Matrix.CreateScale (new Xn.Vector3 (zoom, zoom, 0)) *
                        Xn.Matrix.CreateTranslation(new Xn.Vector3 (viewport.Width/2, viewport.Height/2, 0));
        }

        /// <summary>
        /// Swings rotation back and forth, one step per call. On passing plus or minus maxRotation
        /// the direction flips, and a new limit and speed are drawn. The limit is 0.1 or 0.2 and the
        /// speed 0.05 to 0.09.
        /// </summary>
        public void wobble()
        {
            if (rotateLeft)
            {
                rotation += rotationSpeed;
                if (rotation > maxRotation)
                {
                    maxRotation = (float)random.Next(1, 3) / 10;
                    rotationSpeed = (float)random.Next(5, 10) / 100;
                    rotateLeft = false;
                }
            }
            else
            {
                rotation -= rotationSpeed;
                if (rotation < -maxRotation)
                {
                    maxRotation = (float)random.Next(1, 3) / 10;
                    rotationSpeed = (float)random.Next(5, 10) / 100;
                    rotateLeft = true;
                }
            }
        }


        private void clampCamera()
        {
            // If the bounds are narrower than the zoomed view, zoom is raised until they fill it
            // and centre snaps to the bounds middle; bounds 400 wide, viewport 800 and zoom 1 give
            // zoom 2. Empty bounds make this a division by zero, so set bounds before the first
            // update.
            if (bounds.Width*zoom < viewport.Width)
            {
                zoom = (float)viewport.Width / bounds.Width;
                centre.X = bounds.Center.X;
            }
            else
            {
                // Half the viewport spans (viewport.Width/2)/zoom world units, so centre stays
                // that far inside each edge; viewport 800, zoom 1 and bounds X 0, width 2000 move
                // centre.X 1900 to 1600.
                if(centre.X + (viewport.Width /2)/zoom > bounds.Right)
                {
                    centre.X = bounds.Right - (viewport.Width /2)/zoom;
                }
                else if (centre.X - (viewport.Width /2)/zoom < bounds.X)
                {
                    centre.X = bounds.X + (viewport.Width/2)/zoom;
                }
            }

            if (floorLocked)
            {
                // Snaps the bottom edge on every call, not only when it crosses bounds; the
                // vertical clamp below still runs afterwards.
                if (centre.Y +(viewport.Height/2)/zoom != bounds.Bottom)
                {
                    centre.Y = bounds.Bottom - (viewport.Height / 2) / zoom;
                }
            }
            if (bounds.Height * zoom < viewport.Height)
            {
                zoom = (float)viewport.Height / bounds.Height;
                centre.Y = bounds.Center.Y;
            }
            else
            {
                if (centre.Y + (viewport.Height / 2) / zoom > bounds.Bottom)
                {
                    centre.Y = bounds.Bottom - (viewport.Height / 2) / zoom;
                }
                else if (centre.Y - (viewport.Height / 2) / zoom < bounds.Y)
                {
                    centre.Y = bounds.Y + (viewport.Height / 2) / zoom;
                }
            }

            return;
        }
    }
}
