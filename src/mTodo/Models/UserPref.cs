/*
 * Groups the display settings (archive visibility, search text, sort order and theme); the theme
 * defaults to Light.
 */
namespace mTodo.Models
{
    public class UserPref
    {
        public bool ShowArchive { get; set; }
        public string SearchString { get; set; }
        public SortBy SortBy { get; set; }
        public Theme Theme { get; set; } = Theme.Light;
    }

    public enum SortBy
    {
        Date,
        DateDesc,
        Title,
        TitleDesc
    }

    public enum Theme
    {
        Light,
        Dark
    }
}
