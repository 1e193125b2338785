// Stand-in for the Blazorise component library, which is not served here: the fluent
// Padding and ColumnSize values that mTodo uses, each giving Bootstrap 4 classes.
namespace Blazorise
{
    // The classes already made, and a size that is waiting for its side or breakpoint.
    public abstract class FluentClasses
    {
        protected readonly string Done;
        private readonly string size;

        protected FluentClasses(string done, string size)
        {
            Done = done;
            this.size = size;
        }

        protected string With(string prefix)
        {
            return Done + " " + prefix + size;
        }

        // A size given no side or breakpoint holds for all of them.
        protected string ToString(string prefix)
        {
            return (size == null ? Done : With(prefix)).Trim();
        }
    }

    public class Padding : FluentClasses
    {
        internal Padding(string done, string size) : base(done, size)
        {
        }

        public static Padding Is2 { get; } = new Padding("", "2");
        public static Padding IsAuto { get; } = new Padding("", "auto");

        public PaddingSides FromTop => new PaddingSides(With("pt-"));
        public PaddingSides FromBottom => new PaddingSides(With("pb-"));

        public override string ToString()
        {
            return ToString("p-");
        }
    }

    public class PaddingSides : Padding
    {
        internal PaddingSides(string done) : base(done, null)
        {
        }

        public new Padding Is2 => new Padding(Done, "2");
    }

    public class ColumnSize : FluentClasses
    {
        internal ColumnSize(string done, string size) : base(done, size)
        {
        }

        public static ColumnSize Is3 { get; } = new ColumnSize("", "3");
        public static ColumnSize Is4 { get; } = new ColumnSize("", "4");
        public static ColumnSize Is12 { get; } = new ColumnSize("", "12");

        public ColumnSizes OnDesktop => new ColumnSizes(With("col-lg-"));
        public ColumnSizes OnTablet => new ColumnSizes(With("col-md-"));

        public override string ToString()
        {
            return ToString("col-");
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
