// Stand-in for the Blazorise component library, which is not served here: the enums that mTodo uses.
namespace Blazorise
{
    public enum Background
    {
        None,
        White,
        Primary,
        Secondary,
        Success,
        Danger,
        Warning,
        Info,
        Light,
        Dark,
        Transparent
    }

    public enum TextColor
    {
        None,
        White,
        Primary,
        Secondary,
        Success,
        Danger,
        Warning,
        Info,
        Light,
        Dark
    }

    public enum Color
    {
        None,
        Primary
    }

    public enum AddonType
    {
        Start,
        Body,
        End
    }
}
