using tornevo.Core.API;
using tornevo.Core.API.Utils;
using Spectre.Console;
using Spectre.Console.Rendering;

namespace tornevo.Core
{
    /// <summary>
    /// Box given by its top-left corner and its size, with an optional padding stored alongside.
    /// </summary>
    public struct BoundingBox
    {

        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="dimension"></param>
        /// <param name="topleft"></param>
        /// <param name="padding"></param>
        public BoundingBox(Dimension dimension, Position topleft, Padding_? padding = null)
        {
            Dimension = dimension;
            TopLeft = topleft;
            _Padding = padding;
        }

        /// <summary>
        /// 維度
        /// </summary>
        /// <value></value>
        public Dimension Dimension { get; set; }

        private Padding_? _Padding;

        /// <summary>
        /// 填補
        /// </summary>
        /// <value></value>
        public Padding_? Padding
        {
            get
            {
                return _Padding;
            }
        }

        /// <summary>
        /// 左上角
        /// </summary>
        /// <value></value>
        public Position TopLeft { get; set; }

        /// <summary>
        /// 增加維度
        /// </summary>
        /// <param name="padding"></param>
        /// <returns></returns>
        public BoundingBox AddToDimension(Padding_ padding) => new BoundingBox(Dimension.AddToWidth(padding), Position(), Padding);

        /// <summary>
        /// 由上到下的範圍
        /// </summary>
        /// <returns></returns>
        public int Bottom() => TopLeft.Top + Dimension.Height - 1 ?? 0;

        /// <summary>
        /// 左下角
        /// </summary>
        /// <returns></returns>
        public Position BottomLeft() => new Position(Left(), Bottom());

        /// <summary>
        /// 右下角
        /// </summary>
        /// <returns></returns>
        public Position BottomRight() => new Position(Right(), Bottom());

        /// <summary>
        /// 左邊
        /// </summary>
        /// <returns></returns>
        public int Left() => TopLeft.Left;

        /// <summary>
        /// 位置
        /// </summary>
        /// <returns></returns>
        public Position Position() => TopLeft;

        /// <summary>
        /// 右邊
        /// </summary>
        /// <returns></returns>
        public int Right() => TopLeft.Left + Dimension.Width ?? 0;

        /// <summary>
        /// 上角
        /// </summary>
        /// <returns></returns>
        public int Top() => TopLeft.Top;

        /// <summary>
        /// 右上方
        /// </summary>
        /// <returns></returns>
        public Position TopRight() => new Position(Right(), Top());

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return TextUtils.ToSimpleString(this);
        }

        /// <summary>
        /// 檢查值
        /// </summary>
        /// <returns></returns>
        internal bool EnsureValues() => Dimension.EnsureValues() && Position().EnsureValues();

        /// <summary>
        /// 高度
        /// </summary>
        /// <returns></returns>
        internal int? Height() => Dimension.Height;

        /// <summary>
        /// 寬度
        /// </summary>
        /// <returns></returns>
        internal int? Width() => Dimension.Width;
    }

    /// <summary>
    /// 維度
    /// </summary>
    public struct Dimension
    {
        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public Dimension(int? width, int? height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="d"></param>
        public Dimension((int? width, int? height) d) : this(d.width, d.height)
        {
        }

        /// <summary>
        /// 高度
        /// </summary>
        /// <value></value>
        public int? Height { get; set; }

        /// <summary>
        /// 寬度
        /// </summary>
        /// <value></value>
        public int? Width { get; set; }

        /// <summary>
        /// 增加高度
        /// </summary>
        /// <param name="padding"></param>
        /// <returns></returns>
        public Dimension AddToHeight(Padding_ padding)
        {
            // A null height stays null after adding padding.
            Height = Height + padding.Top + padding.Bottom;
            // Dimension is a struct, so callers must use the returned copy; the change only
            // applies to the copy the method ran on.
            return this;
        }

        /// <summary>
        /// 增加寬度
        /// </summary>
        /// <param name="padding"></param>
        /// <returns></returns>
        public Dimension AddToWidth(Padding_ padding)
        {
            Width = Width + padding.Left + padding.Right;
            return this;
        }

        /// <summary>
        /// 高度減去上下
        /// </summary>
        /// <param name="padding"></param>
        /// <returns></returns>
        public Dimension SubstractFromHeight(Padding_ padding)
        {
            // Can go to zero or below when the padding is larger than the height; EnsureValues
            // then fails.
            Height = Height - (padding.Top + padding.Bottom);
            return this;
        }

        /// <summary>
        /// 檢查值
        /// </summary>
        /// <returns></returns>
        internal bool EnsureValues() => Height > 0 && Width > 0;
    }

    /// <summary>
    /// 填補
    /// </summary>
    public struct Padding_
    {
        /// <summary>
        /// 含上下左右填補
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="right"></param>
        /// <param name="bottom"></param>
        public Padding_(int left = 0, int top = 0, int right = 0, int bottom = 0)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        /// <summary>
        /// 下
        /// </summary>
        /// <value></value>
        public int Bottom { get; }

        /// <summary>
        /// 左
        /// </summary>
        /// <value></value>
        public int Left { get; }

        /// <summary>
        /// 右
        /// </summary>
        /// <value></value>
        public int Right { get; }

        /// <summary>
        /// 上
        /// </summary>
        /// <value></value>
        public int Top { get; }
    }

    /// <summary>
    /// 位置
    /// </summary>
    public struct Position
    {
        /// <summary>
        /// 位置
        /// </summary>
        /// <param name="value"></param>
        public Position((int? left, int? top) value) : this(value.left, value.top)
        {
        }

        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        public Position(int? left = 0, int? top = 0)
        {
            // Null coordinates fall back to 0.
            Left = left ?? 0;
            Top = top ?? 0;
        }

        /// <summary>
        /// 左
        /// </summary>
        /// <value></value>
        public int Left { get; set; }

        /// <summary>
        /// 上
        /// </summary>
        /// <value></value>
        public int Top { get; set; }

        /// <summary>
        /// 新增高度
        /// </summary>
        /// <param name="padding"></param>
        /// <returns></returns>
        public Position AddHeight(Padding_ padding)
        {
            // Only the top padding moves the position; the bottom padding is ignored.
            AddHeight(padding.Top);
            return this;
        }

        /// <summary>
        /// 新增高度
        /// </summary>
        /// <param name="top"></param>
        /// <returns></returns>
        public Position AddHeight(int top)
        {
            // Position is a struct: the change is visible only through the returned copy or on a
            // variable the call was made on.
            Top += top;
            return this;
        }

        /// <summary>
        /// 增加寬度
        /// </summary>
        /// <param name="padding"></param>
        /// <returns></returns>
        public Position AddWidth(Padding_ padding)
        {
            Left += padding.Left;
            return this;
        }

        /// <summary>
        /// 下移
        /// </summary>
        /// <returns></returns>
        public Position MoveDown()
        {
            Top += 1;
            return this;
        }

        /// <summary>
        /// 左移
        /// </summary>
        /// <returns></returns>
        public Position MoveLeft()
        {
            Left -= 1;
            return this;
        }

        /// <summary>
        /// 右移
        /// </summary>
        /// <returns></returns>
        public Position MoveRight()
        {
            Left += 1;
            return this;
        }

        /// <summary>
        /// 上移
        /// </summary>
        /// <returns></returns>
        public Position MoveUp()
        {
            Top -= 1;
            return this;
        }

        /// <summary>
        /// 檢查值
        /// </summary>
        /// <returns></returns>
        internal bool EnsureValues() => Top >= 0 && Left >= 0;

        internal (int? left,int? top) ToTuple() => (Left, Top);
    }
}
