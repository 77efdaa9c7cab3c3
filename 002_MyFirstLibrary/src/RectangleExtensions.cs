using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace MyFirstLibrary
{
    /// <summary>
    /// Collision helpers for axis-aligned rectangles and per-pixel sprite checks.
    /// </summary>
    public static class RectangleExtensions
    {
        ///<summary>
        ///Returns the amount of overlap(to the left or right, and top or bottom) of the first rectangle with the second rectangle
        ///</summary>
        public static Vector2 GetIntersectionDepth(this Rectangle _rectA, Rectangle _rectB)
        {
            // Calculate half sizes.
            float halfWidthA = _rectA.Width / 2.0f;
            float halfHeightA = _rectA.Height / 2.0f;
            float halfWidthB = _rectB.Width / 2.0f;
            float halfHeightB = _rectB.Height / 2.0f;

            // Calculate centers.
            Vector2 centerA = new Vector2(_rectA.Left + halfWidthA, _rectA.Top + halfHeightA);
            Vector2 centerB = new Vector2(_rectB.Left + halfWidthB, _rectB.Top + halfHeightB);

            // Calculate current and minimum-non-intersecting distances between centers.
            float distanceX = centerA.X - centerB.X;
            float distanceY = centerA.Y - centerB.Y;
            float minDistanceX = halfWidthA + halfWidthB;
            float minDistanceY = halfHeightA + halfHeightB;

            // If we are not intersecting at all, return (0, 0).
            if (Math.Abs(distanceX) >= minDistanceX || Math.Abs(distanceY) >= minDistanceY)
                return Vector2.Zero;

            // Calculate and return intersection depths.
            float depthX;
            // The sign shows which way A must move to separate; e.g. A centred 4 right of B with
            // minDistanceX 10 gives depthX 6.
            if (distanceX > 0)
                depthX = minDistanceX - distanceX;
            else
                depthX = -minDistanceX - distanceX;

            float depthY;
            if (distanceY > 0)
                depthY = minDistanceY - distanceY;
            else
                depthY = -minDistanceY - distanceY;

            return new Vector2(depthX, depthY);
        }

        /// <summary>
        /// Pythagoras to work out distance between the center of 2 rectangles 
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <returns></returns>
        public static int GetDistance(Rectangle A, Rectangle B)
        {
            int distance_X = Math.Abs(A.Center.X - B.Center.X);
            int distance_Y = Math.Abs(A.Center.Y - B.Center.Y);

            // Result is truncated to an int; centres 3 and 4 apart give 5, and 1 and 1 give 1.
            return (int)Math.Sqrt(distance_X * distance_X + distance_Y * distance_Y);
        }

        /// <summary>
        /// Determines if there is overlap of the non-transparent pixels between two sprites.
        /// </summary>
        /// <param name="rectangleA">Bounding rectangle of the first sprite</param>
        /// <param name="dataA">Pixel color data of the first sprite</param>
        /// <param name="rectangleB">Bouding rectangle of the second sprite</param>
        /// <param name="dataB">Pixel color data of the second sprite</param>
        /// <returns>True if non-transparent pixels overlap; false otherwise</returns>
        public static bool IntersectPixels(Rectangle rectangleA, Color[] dataA,
                                            Rectangle rectangleB, Color[] dataB)
        {
            // Find the bounds of the rectangle intersection
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            // If the rectangles do not overlap, bottom <= top or right <= left and the loops never
            // run.
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);

            // Check every point within the intersection bounds
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    // Get the color of both pixels at this point
                    Color colorA = dataA[(x - rectangleA.Left) +
                                             (y - rectangleA.Top) * rectangleA.Width];
                    Color colorB = dataB[(x - rectangleB.Left) +
                                             (y - rectangleB.Top) * rectangleB.Width];

                    // If both pixels are not completely transparent,
                    if (colorA.A != 0 && colorB.A != 0)
                    {
                        // then an intersection has been found
                        return true;
                    }
                }
            }

            // No intersection found
            return false;
        }

        /// <summary>
        /// Determines if there is overlap of the non-transparent pixels between two sprites.
        /// </summary>
        /// <param name="transformA">World transform of the first sprite.</param>
        /// <param name="widthA">Width of the first sprite's texture.</param>
        /// <param name="heightA">Height of the first sprite's texture.</param>
        /// <param name="dataA">Pixel color data of the first sprite.</param>
        /// <param name="transformB">World transform of the second sprite.</param>
        /// <param name="widthB">Width of the second sprite's texture.</param>
        /// <param name="heightB">Height of the second sprite's texture.</param>
        /// <param name="dataB">Pixel color data of the second sprite.</param>
        /// <returns>True if non-transparent pixels overlap; false otherwise</returns>
        public static bool IntersectPixels(
                Matrix transformA, int widthA, int heightA, Color[] dataA,
                Matrix transformB, int widthB, int heightB, Color[] dataB)
        {
            // Calculate a matrix which transforms from A's local space into
            // world space and then into B's local space
            Matrix transformAToB = transformA * Matrix.Invert(transformB);

            // Movement in B's local space for one pixel step along A's x and y axes
            Vector2 columnStep = Vector2.TransformNormal(Vector2.UnitX, transformAToB);
            // Stepping by these vectors instead of transforming each pixel costs one add per
            // pixel.
            Vector2 rowStep = Vector2.TransformNormal(Vector2.UnitY, transformAToB);

            // Position of A's top left pixel in B's local space
            Vector2 rowStartInB = Vector2.Transform(Vector2.Zero, transformAToB);

            // For each column\row of pixels in sprite A
            for (int yA = 0; yA < heightA; yA++)
            {
                Vector2 positionInB = rowStartInB;

                for (int xA = 0; xA < widthA; xA++)
                {
                    // Round to the nearest pixel
                    int xB = (int)Math.Round(positionInB.X);
                    // Rounding to the nearest texel means thin features can be skipped when A is
                    // scaled up relative to B.
                    int yB = (int)Math.Round(positionInB.Y);

                    // If the pixel lies within the bounds of sprite B
                    if (0 <= xB && xB < widthB &&
                        0 <= yB && yB < heightB)
                    {
                        // Get the colors of the overlapping pixels
                        Color colorA = dataA[xA + yA * widthA];
                        Color colorB = dataB[xB + yB * widthB];

                        // If both pixels are not completely transparent,
                        if (colorA.A != 0 && colorB.A != 0)
                        {
                            // then an intersection has been found
                            return true;
                        }
                    }

                    positionInB += columnStep;
                }

                rowStartInB += rowStep;
            }

            // No intersection found
            return false;
        }

        /// <summary>
        /// Determines the depth to which A sprite has passed through B. 
        /// </summary>
        /// <param name="transformA">World transform of the first sprite.</param>
        /// <param name="widthA">Width of the first sprite's texture.</param>
        /// <param name="heightA">Height of the first sprite's texture.</param>
        /// <param name="dataA">Pixel color data of the first sprite.</param>
        /// <param name="transformB">World transform of the second sprite.</param>
        /// <param name="widthB">Width of the second sprite's texture.</param>
        /// <param name="heightB">Height of the second sprite's texture.</param>
        /// <param name="dataB">Pixel color data of the second sprite.</param>
        /// <returns>Returns the vector2 of the depth of intersection</returns>
        public static Vector2 IntersectPixelsDepth(
                Matrix transformA, int widthA, int heightA, Color[] dataA,
                Matrix transformB, int widthB, int heightB, Color[] dataB)
        {
            // Calculate a matrix which transforms from A's local space into
            // world space and then into B's local space
            Matrix transformAToB = transformA * Matrix.Invert(transformB);

            // Movement in B's local space for one pixel step along A's x and y axes
            Vector2 columnStep = Vector2.TransformNormal(Vector2.UnitX, transformAToB);
            Vector2 rowStep = Vector2.TransformNormal(Vector2.UnitY, transformAToB);
            // Position of A's top left pixel in B's local space
            Vector2 rowStartInB = Vector2.Transform(Vector2.Zero, transformAToB);

            //Collection of points of intersection
            List<Vector2> _intersectionPoints = new List<Vector2>();

            // For each column\row of pixels in sprite A
            for (int yA = 0; yA < heightA; yA++)
            {
                Vector2 positionInB = rowStartInB;
                for (int xA = 0; xA < widthA; xA++)
                {
                    // Round to the nearest pixel
                    int xB = (int)Math.Round(positionInB.X);
                    int yB = (int)Math.Round(positionInB.Y);

                    // If the pixel lies within the bounds of sprite B
                    if (0 <= xB && xB < widthB &&
                        0 <= yB && yB < heightB)
                    {
                        // Get the colors of the overlapping pixels
                        Color colorA = dataA[xA + yA * widthA];
                        Color colorB = dataB[xB + yB * widthB];

                        // If both pixels are not completely transparent,
                        if (colorA.A != 0 && colorB.A != 0)
                        {
                            // Points are stored in B's texel coordinates, so the depth that
                            // follows is measured in B's local space.
                            _intersectionPoints.Add(new Vector2(xB, yB));
                        }
                    }

                    positionInB += columnStep;
                }

                rowStartInB += rowStep;
            }

            if (_intersectionPoints.Count == 0)
            {
                return Vector2.Zero;
            }

            //set the intersection point to the max and min values of the points within the collection
            float depthTop = heightB;
            float depthBottom = 0;

            float depthLeft = widthB;
            float depthRight = 0;

            for (int i = 0; i < _intersectionPoints.Count; i++)
            {
                if (_intersectionPoints[i].X < depthLeft)
                {
                    depthLeft = _intersectionPoints[i].X; //left edge of the intersection
                }

                if (_intersectionPoints[i].X > depthRight)
                {
                    depthRight = _intersectionPoints[i].X; //right edge of the intersection
                }

                if (_intersectionPoints[i].Y < depthTop)
                {
                    depthTop = _intersectionPoints[i].Y; //Top of the intersection
                }

                if (_intersectionPoints[i].Y > depthBottom)
                {
                    depthBottom = _intersectionPoints[i].Y; //Bottom of the intersection
                }
            }

            //subtract half the texture's width and height from the coordinates to get the coordinates
            //relative to the bounds
            depthLeft -= widthB / 2;
            depthRight -= widthB / 2;

            depthTop -= heightB / 2;
            depthBottom -= heightB / 2;

            // The X sign is positive when the overlap reaches further right of B's centre than
            // left of it, and negative otherwise.
            bool left = (Math.Abs(depthLeft) < depthRight) ? true : false;
            bool top = (Math.Abs(depthTop) < depthBottom) ? true : false;

            // The span counts both edge pixels, so a single pixel overlap gives a size of 1.
            Vector2 result = new Vector2(depthRight - depthLeft + 1, depthBottom - depthTop + 1);

            if (!left)
                result.X = -result.X;
            if (!top)
                result.Y = -result.Y;

            return result;
        }

        /// <summary>
        /// Gives the axis-aligned box that encloses the rectangle after transformation, e.g. for a
        /// rotated sprite.
        /// </summary>
        public static Rectangle CalculateBoundingRectangle(Rectangle rectangle, Matrix transform)
        {
            // Get all four corners in local space
            Vector2 leftTop = new Vector2(rectangle.Left, rectangle.Top);
            Vector2 rightTop = new Vector2(rectangle.Right, rectangle.Top);
            Vector2 leftBottom = new Vector2(rectangle.Left, rectangle.Bottom);
            Vector2 rightBottom = new Vector2(rectangle.Right, rectangle.Bottom);

            // Transform all four corners into world space
            Vector2.Transform(ref leftTop, ref transform, out leftTop);
            Vector2.Transform(ref rightTop, ref transform, out rightTop);
            Vector2.Transform(ref leftBottom, ref transform, out leftBottom);
            Vector2.Transform(ref rightBottom, ref transform, out rightBottom);

            // Find the minimum and maximum extents of the rectangle in world space
            Vector2 min = Vector2.Min(Vector2.Min(leftTop, rightTop),
                                      Vector2.Min(leftBottom, rightBottom));
            Vector2 max = Vector2.Max(Vector2.Max(leftTop, rightTop),
                                      Vector2.Max(leftBottom, rightBottom));

            // Return that as a rectangle
            return new Rectangle((int)min.X, (int)min.Y,
                                 (int)(max.X - min.X), (int)(max.Y - min.Y));
        }
    }
}
