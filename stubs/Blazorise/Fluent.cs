// Stand-in for the Blazorise component library, which is not served here: the fluent
// Padding and ColumnSize values that mTodo uses, each giving Bootstrap 4 classes.
namespace Blazorise
{
    // A size that is waiting for its side; with none, it pads every side.
    public class Padding
    {
        protected readonly string Done;
        private readonly string size;

        internal Padding(string done, string size)
        {
            Done = done;
            this.size = size;
        }

        public static Padding Is2 { get; } = new Padding("", "2");
        public static Padding IsAuto { get; } = new Padding("", "auto");

        public PaddingSides FromTop => new PaddingSides(Done + " pt-" + size);
        public PaddingSides FromBottom => new PaddingSides(Done + " pb-" + size);

        public override string ToString()
        {
            return (size == null ? Done : Done + " p-" + size).Trim();
        }
    }

    public class PaddingSides : Padding
    {
        internal PaddingSides(string done) : base(done, null)
        {
        }

        public new Padding Is2 => new Padding(Done, "2");
    }

    // A column width that is waiting for its breakpoint; with none, it holds on every screen.
    public class ColumnSize
    {
        protected readonly string Done;
        private readonly string size;

        internal ColumnSize(string done, string size)
        {
            Done = done;
            this.size = size;
        }

        public static ColumnSize Is3 { get; } = new ColumnSize("", "3");
        public static ColumnSize Is4 { get; } = new ColumnSize("", "4");
        public static ColumnSize Is12 { get; } = new ColumnSize("", "12");

        public ColumnSizes OnDesktop => new ColumnSizes(Done + " col-lg-" + size);
        public ColumnSizes OnTablet => new ColumnSizes(Done + " col-md-" + size);

        public override string ToString()
        {
            return (size == null ? Done : Done + " col-" + size).Trim();
        }
    }

    public class ColumnSizes : ColumnSize
    {
        internal ColumnSizes(string done) : base(done, null)
        {
        }

        public ColumnSize Is6 => new ColumnSize(Done, "6");
        public new ColumnSize Is12 => new ColumnSize(Done, "12");
    }
}
