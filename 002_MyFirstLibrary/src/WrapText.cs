using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyFirstLibrary
{
    public static class WrapText
    {
        /// <summary>
        /// Puts line breaks between the words of text so that every line, measured with font at
        /// scale, fits box's width less margin. The result is drawn from box.X, so margin is the
        /// space in pixels kept clear at the box's right edge. Words are never split: a single
        /// word wider than that gets a line of its own. A text that already fits comes back
        /// unchanged.
        /// </summary>
        public static string wrapText(SpriteFont font, float scale, string text, Rectangle box, int margin)
        {
            float maxWidth = box.Width - margin;

            StringBuilder wrapped = new StringBuilder();

            // Line breaks already in the text are kept, and each paragraph is wrapped on its own.
            string[] paragraphs = text.Split('\n');

            for (int p = 0; p < paragraphs.Length; p++)
            {
                if (p > 0)
                    wrapped.Append('\n');

                string[] words = paragraphs[p].Split(' ');
                string line = words[0];

                for (int i = 1; i < words.Length; i++)
                {
                    string longerLine = line + " " + words[i];

                    if (font.MeasureString(longerLine).X * scale <= maxWidth)
                    {
                        line = longerLine;
                    }
                    else
                    {
                        // The space between the two words becomes the line break.
                        wrapped.Append(line);
                        wrapped.Append('\n');
                        line = words[i];
                    }
                }

                wrapped.Append(line);
            }

            return wrapped.ToString();
        }
    }
}
