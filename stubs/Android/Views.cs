// Stand-in for the Android system (Android.Views and Android.Widget): views that keep what is set
// on them, and the window.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        Left = 3,
        Center = 17,
    }

    public enum ScrollbarStyles
    {
        OutsideOverlay = 0x2000000,
    }

    [Flags]
    public enum WindowManagerFlags
    {
        Fullscreen = 0x400,
    }

    public class Window
    {
        /// <summary>
        /// Does nothing here, unlike Android, which sets the window's flags, so fullscreen has no
        /// effect.
        /// </summary>
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { }
    }

    public class View
    {
        public View(Context context) { }

        public int Id { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public Color BackgroundColor { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public event EventHandler Click;

        public void SetBackgroundColor(Color color) => BackgroundColor = color;

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public bool PerformClick()
        {
            if (Enabled)
            {
                Click?.Invoke(this, EventArgs.Empty);
            }
            return Enabled;
        }

        // This view and all below it, in order.
        public virtual IEnumerable<View> Tree()
        {
            yield return this;
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public void AddView(View child) => children.Add(child);
        public void RemoveAllViews() => children.Clear();

        public override IEnumerable<View> Tree() => base.Tree().Concat(children.SelectMany(c => c.Tree()));

        public class LayoutParams
        {
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public string Text { get; set; }
        public GravityFlags Gravity { get; set; }
        public int MinWidth { get; private set; }
        public Color TextColor { get; private set; }

        public void SetMinWidth(int minPixels) => MinWidth = minPixels;
        /// <summary>
        /// The height is dropped here, unlike Android, which sizes the view to it.
        /// </summary>
        public void SetHeight(int pixels) { }
        public void SetTextColor(Color color) => TextColor = color;
        /// <summary>
        /// The text size is dropped here, unlike Android, which applies it.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
    }

    public class ScrollView : ViewGroup
    {
        public ScrollView(Context context) : base(context) { }

        /// <summary>
        /// Does nothing here, unlike Android, which scrolls the view.
        /// </summary>
        public void ScrollTo(int x, int y) { }
    }

    public class TableLayout : ViewGroup
    {
        public TableLayout(Context context) : base(context) { }
    }

    public class TableRow : ViewGroup
    {
        public TableRow(Context context) : base(context) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public int TopMargin { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }
}
