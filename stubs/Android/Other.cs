// Stand-in for the Android system: the smaller namespaces that src calls (Android.OS,
// Android.Graphics, Android.Util, Android.Net, Android.Runtime).
using System;
using System.Collections.Generic;

namespace Android.OS
{
    public class Bundle
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public ICollection<string> KeySet() => values.Keys;
        public object Get(string key) => values.TryGetValue(key, out object value) ? value : null;
        public string GetString(string key) => Get(key) as string;
        internal void Put(string key, object value) => values[key] = value;
    }

    public static class Build
    {
        /// <summary>
        /// Sdk is fixed at 30 here, unlike Android, which reports the device's own level.
        /// </summary>
        public static class VERSION
        {
            // The device's API level.
            public static string Sdk => "30";
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int argb;

        public Color(int argb) => this.argb = argb;

        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Gray => new Color(unchecked((int)0xFF808080));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
    }
}

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Dip = 1,
    }

    public class DisplayMetrics
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
    }
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string text;

        private Uri(string text) => this.text = text;

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => text;
    }
}

namespace Android.Runtime
{
    // Names the Resource class that Resource.designer.cs holds.
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) => FullName = fullName;

        public string FullName { get; }
        public bool IsApplication { get; set; }
    }
}
