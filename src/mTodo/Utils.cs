/*
 * Maps a Blazorise color enum value to a CSS class name. The single method takes an object so that
 * one call handles both Background and TextColor. It checks the runtime type, switches on the enum
 * value, and returns an empty string for anything it does not recognize.
 */
using Blazorise;

namespace mTodo.Models
{
    public static class Utils
    {
        /// <summary>
        /// Parameter is object so either enum can be passed; values of any other type fall through
        /// to the final else.
        /// </summary>
        public static string ColorToClass(object color)
        {
            if (color is Background)
            {
                switch ((Background)color)
                {
                    case Background.Primary:
                        return "bg-primary";
                    case Background.Secondary:
                        return "bg-secondary";
                    case Background.Success:
                        return "bg-success";
                    case Background.Danger:
                        return "bg-danger";
                    case Background.Warning:
                        return "bg-warning";
                    case Background.Info:
                        return "bg-info";
                    case Background.Light:
                        return "bg-light";
                    case Background.Dark:
                        return "bg-dark";
                    case Background.White:
                        return "bg-white";
                    case Background.Transparent:
                        return "bg-transparent";
                    // Unlisted values, including integers cast to the enum, yield an empty string,
                    // so no class is added.
                    default:
                        return string.Empty;
                }
            }
            else if (color is TextColor)
            {
                // For example, TextColor.Warning returns "text-warning"; unlike Background, there
                // is no transparent case here.
                switch ((TextColor)color)
                {
                    case TextColor.Primary:
                        return "text-primary";
                    case TextColor.Secondary:
                        return "text-secondary";
                    case TextColor.Success:
                        return "text-success";
                    case TextColor.Danger:
                        return "text-danger";
                    case TextColor.Warning:
                        return "text-warning";
                    case TextColor.Info:
                        return "text-info";
                    case TextColor.Light:
                        return "text-light";
                    case TextColor.Dark:
                        return "text-dark";
                    case TextColor.White:
                        return "text-white";
                    default:
                        return string.Empty;
                }
            }
            else
            {
                // Null also ends up here, because both is-checks are false for null.
                return string.Empty;
            }
        }
    }
}
