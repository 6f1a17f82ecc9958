// Stand-in for the maker's common library (FenviTec.Common), which cannot be had here: its captcha image and sound.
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
            var text = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(text))
            using (var font = new Font(FontFamily.GenericSansSerif, (float)(height * relativeFontSize), FontStyle.Bold, GraphicsUnit.Pixel))
            using (var brush = new SolidBrush(foreColor))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.Clear(backColor);
                // Each character is turned, and raised or lowered, by a random amount.
                float step = (float)width / Math.Max(_text.Length, 1);
                for (int i = 0; i < _text.Length; i++)
                {
                    graphics.ResetTransform();
                    graphics.TranslateTransform(step * (i + 0.5F), height * (0.375F + Next(0.25F)));
                    graphics.RotateTransform(Next(50) - 25);
                    graphics.DrawString(_text[i].ToString(), font, brush, 0, 0, format);
                }
                graphics.ResetTransform();
                for (int i = 0; i < width * height / 40; i++)
                {
                    graphics.FillEllipse(brush, Next(width), Next(height), Next(3), Next(3));
                }
            }
            // A sine wave moves each column up or down, which bends the text.
            var bitmap = new Bitmap(width, height);
            float phase = Next(7);
            for (int x = 0; x < width; x++)
            {
                int shift = (int)(height / 10.0 * Math.Sin(phase + x / 12.0));
                for (int y = 0; y < height; y++)
                {
                    bitmap.SetPixel(x, y, text.GetPixel(x, (y + shift + height) % height));
                }
            }
            text.Dispose();
            return bitmap;
        }

        private float Next(float maximum)
        {
            return (float)(_random.NextDouble() * maximum);
        }

        /// <summary>
        /// Only letters and digits are spoken, each by its name and followed by a pause.
        /// </summary>
        private void Speak(string output, Stream stream)
        {
            string characters = string.Concat((_text ?? string.Empty).Where(char.IsLetterOrDigit)
                .Select(c => "<say-as interpret-as='characters'>" + c + "</say-as><break time='250ms'/>"));
            var startInfo = new ProcessStartInfo(SpeechProgram, "-m -s 120 " + output + " \"" + characters + "\"")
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
