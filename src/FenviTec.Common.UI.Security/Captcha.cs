using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;

namespace FenviTec.Common.UI.Security
{
    /// <summary>
    /// Draws the captcha characters on a noisy, distorted image and speaks them, one by one,
    /// through espeak-ng into a WAV file or stream.
    /// </summary>
    public class Captcha : IDisposable
    {
        private const string SpeechProgram = "espeak-ng";
        private readonly Random _random = new Random();
        private readonly string _text;

        /// <summary>
        /// With sound on and a file name given, the characters are spoken into that file and
        /// SoundFilename is set.
        /// </summary>
        public Captcha(string text, int width, int height, double relativeFontSize, string soundFilename, bool sound)
        {
            _text = text;
            if (sound && !string.IsNullOrEmpty(soundFilename))
            {
                Speak("-w \"" + soundFilename + "\"", null);
                SoundFilename = soundFilename;
            }
        }

        public Captcha(string text, int alpha, int red, int green, int blue, int alphaBk, int redBk, int greenBk, int blueBk, int width, int height, double relativeFontSize)
        {
            _text = text;
            Image = Draw(Color.FromArgb(alpha, red, green, blue), Color.FromArgb(alphaBk, redBk, greenBk, blueBk), width, height, relativeFontSize);
        }

        /// <summary>
        /// The characters are spoken into SoundStream.
        /// </summary>
        public Captcha(string text)
        {
            _text = text;
            SoundStream = new MemoryStream();
            Speak("--stdout", SoundStream);
        }

        public Bitmap Image { get; private set; }

        public string SoundFilename { get; private set; }

        public Stream SoundStream { get; private set; }

        /// <summary>
        /// Frees the image. SoundStream stays open for the caller to read.
        /// </summary>
        public void Dispose()
        {
            if (Image != null)
            {
                Image.Dispose();
                Image = null;
            }
        }

        private Bitmap Draw(Color foreColor, Color backColor, int width, int height, double relativeFontSize)
        {
            var bitmap = new Bitmap(width, height);
            var area = new RectangleF(0, 0, width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, (float)(height * relativeFontSize), FontStyle.Bold, GraphicsUnit.Pixel))
            using (var path = new GraphicsPath())
            using (var textBrush = new HatchBrush(HatchStyle.LargeConfetti, foreColor, backColor))
            using (var noiseBrush = new SolidBrush(foreColor))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.Clear(backColor);
                path.AddString(_text, font.FontFamily, (int)font.Style, font.Size, area, format);
                // Moving each corner of the text inwards by a random amount distorts it.
                float skew = Math.Max(width, height) / 8F;
                PointF[] corners =
                {
                    new PointF(Next(skew), Next(skew)), new PointF(width - Next(skew), Next(skew)),
                    new PointF(Next(skew), height - Next(skew)), new PointF(width - Next(skew), height - Next(skew))
                };
                path.Warp(corners, area, new Matrix(), WarpMode.Perspective, 0F);
                graphics.FillPath(textBrush, path);
                for (int i = 0; i < width * height / 40; i++)
                {
                    graphics.FillEllipse(noiseBrush, Next(width), Next(height), Next(3), Next(3));
                }
            }
            return bitmap;
        }

        private float Next(float maximum)
        {
            return (float)(_random.NextDouble() * maximum);
        }

        /// <summary>
        /// Only letters and digits are spoken, each by its name.
        /// </summary>
        private void Speak(string output, Stream stream)
        {
            string characters = new string((_text ?? string.Empty).Where(char.IsLetterOrDigit).ToArray());
            var startInfo = new ProcessStartInfo(SpeechProgram, "-m -s 120 " + output + " \"<say-as interpret-as='characters'>" + characters + "</say-as>\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = stream != null
            };
            using (Process process = Process.Start(startInfo))
            {
                if (stream != null)
                {
                    process.StandardOutput.BaseStream.CopyTo(stream);
                }
                process.WaitForExit();
            }
        }
    }
}
