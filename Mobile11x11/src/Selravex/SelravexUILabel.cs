// The maker's label over NGUI's UILabel. Its Alias is a localization key: in Localized mode the
// text is the key's localized text, rebuilt when the alias or the language changes. Format fills
// the text's {0}, {1}.. with values; a placeholder written {n:img} takes a sprite name instead and
// shows that sprite inline (one ImagesInfo entry per such placeholder, in text order).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Selravex.UI
{
    public class SelravexUILabel : UILabel
    {
        public enum Types
        {
            /// <summary>The text is the Alias's localized text.</summary>
            Localized,
            /// <summary>The text is shown as set.</summary>
            Text,
            /// <summary>A time: the Alias's localized text (Utils.FormatTime's time_* keys), or shown as set.</summary>
            Time,
            /// <summary>Shown as set, in the bold variant of the font.</summary>
            Bold,
            /// <summary>Shown as set (a one-line label).</summary>
            SINGLE,
        }

        [Serializable]
        public class ImageData
        {
            public SelravexUISprite Sprite;
            public int CustomOffsetY;
            public int CustomScale;
        }

        private static readonly Regex ImagePlaceholder = new Regex(@"\{(\d+):img\}");
        private static readonly Regex UrlTag = new Regex(@"\[url=([^\]]*)\]");
        private const string ImageSpace = "    ";

        /// <summary>
        /// Bold variant of each font, by the regular font's name.
        /// </summary>
        public static Dictionary<string, Font> BoldFonts = new Dictionary<string, Font>();

        [SerializeField]
        private string _alias;
        [SerializeField]
        private Types _type = Types.Localized;

        public UIAtlas Images;
        public int DefaultImageOffsetY;
        public bool ChangeFontForBoldTag;
        public Vector2 Margin;

        public List<ImageData> ImagesInfo;
        [NonSerialized]
        public Func<string, string> PreFormatFunc;

        private object[] _args;
        private bool _formatUse;
        private bool _started;

        public string Alias
        {
            get { return _alias; }
            set
            {
                _alias = value;
                _args = null;
                _formatUse = false;
                ProcessText();
            }
        }

        public Types Type
        {
            get { return _type; }
            set
            {
                _type = value;
                UpdateFont(text);
            }
        }

        private bool Localized
        {
            get { return (_type == Types.Localized || _type == Types.Time) && !string.IsNullOrEmpty(_alias); }
        }

        private string Template
        {
            get { return Localized ? Localization.Get(_alias).String : text; }
        }

        /// <summary>
        /// Whether the text has placeholders for Format to fill.
        /// </summary>
        public bool NeedFormat
        {
            get { return Template.Contains("{"); }
        }

        /// <summary>
        /// Whether the text was built by Format.
        /// </summary>
        public bool FormatUse
        {
            get { return _formatUse; }
        }

        /// <summary>
        /// Fills the placeholders with args (with none, the values of the last Format).
        /// </summary>
        public void Format(params object[] args)
        {
            if (args.Length > 0 || _args == null)
            {
                _args = args;
            }
            _formatUse = true;
            ProcessText();
        }

        public void SetImagesAtlas(UIAtlas high, UIAtlas low)
        {
            Images = ResolutionInfo.Current == "hd" ? high : low;
        }

        public ImageData GetImageDataByID(int id)
        {
            return ImagesInfo != null && id < ImagesInfo.Count ? ImagesInfo[id] : null;
        }

        /// <summary>
        /// Builds the text from the template and the Format values, and places the inline images.
        /// </summary>
        public void ProcessText()
        {
            if (!Localized && !_formatUse)
            {
                UpdateFont(text);
                return;
            }
            string template = Template;
            if (_formatUse && PreFormatFunc != null)
            {
                template = PreFormatFunc(template);
            }
            MatchCollection images = ImagePlaceholder.Matches(template);
            EnsureImages(images.Count);
            var values = _formatUse && _args != null ? (object[])_args.Clone() : new object[0];
            for (int i = 0; i < images.Count; i++)
            {
                int arg = int.Parse(images[i].Groups[1].Value);
                ImageData image = ImagesInfo[i];
                if (arg < values.Length)
                {
                    image.Sprite.spriteName = Convert.ToString(values[arg]);
                }
                image.Sprite.atlas = Images;
                image.Sprite.depth = depth + 1;
            }
            string result = ImagePlaceholder.Replace(template, ImageSpace);
            if (_formatUse)
            {
                result = string.Format(result, Pad(values, result));
            }
            text = result;
            PlaceImages(result);
            UpdateFont(result);
        }

        public void OnLanguageSwitch()
        {
            if (Localized)
            {
                ProcessText();
            }
        }

        /// <summary>
        /// Local position of the start of line lineIndex.
        /// </summary>
        public Vector3 GetLinePositionByText(int lineIndex)
        {
            Vector2 offset = pivotOffset;
            float top = (1f - offset.y) * height;
            return new Vector3(-offset.x * width, top - lineIndex * LineHeight - LineHeight * 0.5f, 0f);
        }

        /// <summary>
        /// Width of the longest line.
        /// </summary>
        public int GetLinesWidth()
        {
            int width = 0;
            UpdateNGUIText();
            foreach (string line in processedText.Split('\n'))
            {
                width = Mathf.Max(width, Mathf.CeilToInt(NGUIText.CalculatePrintedSize(line).x));
            }
            return width;
        }

        /// <summary>
        /// The [url=...] link on the line at the world position, or null.
        /// </summary>
        public string GetUrlAtPosition(Vector3 worldPos)
        {
            Vector3 local = transform.InverseTransformPoint(worldPos);
            float top = (1f - pivotOffset.y) * height;
            int line = Mathf.FloorToInt((top - local.y) / LineHeight);
            string[] lines = text.Split('\n');
            if (line < 0 || line >= lines.Length)
            {
                return null;
            }
            Match match = UrlTag.Match(lines[line]);
            return match.Success ? match.Groups[1].Value : null;
        }

        private float LineHeight
        {
            get { return fontSize + spacingY + Margin.y; }
        }

        private static object[] Pad(object[] values, string format)
        {
            int needed = 0;
            foreach (Match m in Regex.Matches(format, @"\{(\d+)"))
            {
                needed = Mathf.Max(needed, int.Parse(m.Groups[1].Value) + 1);
            }
            if (values.Length >= needed)
            {
                return values;
            }
            var padded = new object[needed];
            Array.Copy(values, padded, values.Length);
            for (int i = values.Length; i < needed; i++)
            {
                padded[i] = string.Empty;
            }
            return padded;
        }

        private void EnsureImages(int count)
        {
            if (ImagesInfo == null)
            {
                ImagesInfo = new List<ImageData>();
            }
            while (ImagesInfo.Count < count)
            {
                ImagesInfo.Add(new ImageData());
            }
            for (int i = 0; i < count; i++)
            {
                if (ImagesInfo[i] == null)
                {
                    ImagesInfo[i] = new ImageData();
                }
                if (ImagesInfo[i].Sprite == null)
                {
                    ImagesInfo[i].Sprite = NGUITools.AddChild<SelravexUISprite>(gameObject);
                }
            }
        }

        private void PlaceImages(string shown)
        {
            if (ImagesInfo == null)
            {
                return;
            }
            string[] lines = shown.Split('\n');
            int image = 0;
            UpdateNGUIText();
            for (int line = 0; line < lines.Length && image < ImagesInfo.Count; line++)
            {
                int at = lines[line].IndexOf(ImageSpace, StringComparison.Ordinal);
                while (at >= 0 && image < ImagesInfo.Count)
                {
                    ImageData data = ImagesInfo[image++];
                    Vector3 start = GetLinePositionByText(line);
                    float x = start.x + NGUIText.CalculatePrintedSize(lines[line].Substring(0, at)).x;
                    data.Sprite.transform.localPosition = new Vector3(x + Margin.x, start.y + DefaultImageOffsetY + data.CustomOffsetY, 0f);
                    if (data.CustomScale > 0)
                    {
                        data.Sprite.SetDimensions(data.CustomScale, data.CustomScale);
                    }
                    at = lines[line].IndexOf(ImageSpace, at + ImageSpace.Length, StringComparison.Ordinal);
                }
            }
        }

        private void UpdateFont(string shown)
        {
            Font font = trueTypeFont;
            Font bold;
            bool wantBold = _type == Types.Bold || (ChangeFontForBoldTag && shown.Contains("[b]"));
            if (wantBold && font != null && BoldFonts.TryGetValue(font.name, out bold))
            {
                trueTypeFont = bold;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!_started)
            {
                // Labels from a prefab show their alias's text from the start.
                _started = true;
                Localization.LanguageSwitched += OnLanguageSwitch;
                if (Localized)
                {
                    ProcessText();
                }
            }
        }

        private void OnDestroy()
        {
            Localization.LanguageSwitched -= OnLanguageSwitch;
        }
    }
}
