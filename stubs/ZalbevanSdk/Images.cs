// Stand-in for the device host's plug-in SDK (not available here): images are kept as bytes plus the texts drawn on them; nothing is rendered.
namespace Zalbevan
{
    using System;
    using System.Collections.Generic;

    public enum BitmapColor
    {
        Black,
        White,
    }

    public class BitmapImage : IDisposable
    {
        public BitmapImage(Byte[] bytes, IReadOnlyList<String> texts)
        {
            this.Bytes = bytes ?? new Byte[0];
            this.Texts = texts;
        }

        public Byte[] Bytes { get; }

        public IReadOnlyList<String> Texts { get; }

        public override String ToString() => $"{this.Bytes.Length}-byte image" + (this.Texts.Count > 0 ? " with text: " + String.Join(" / ", this.Texts) : "");

        public void Dispose()
        {
        }
    }

    public class BitmapBuilder : IDisposable
    {
        private readonly List<String> _texts = new List<String>();
        private Byte[] _background;

        public void SetBackgroundImage(BitmapImage image) => this._background = image.Bytes;

        public void DrawText(String text, Int32 x, Int32 y, Int32 width, Int32 height, BitmapColor color, Int32 fontSize, Int32 lineHeight, Int32 lineSpacing) => this._texts.Add(text);

        public BitmapImage ToImage() => new BitmapImage(this._background, this._texts.ToArray());

        public void Dispose()
        {
        }
    }

    public static class ImageExtensions
    {
        public static BitmapImage ToImage(this Byte[] bytes) => new BitmapImage(bytes, new String[0]);
    }
}
