/*
 * A single entry with a title and a completion flag.
 */
namespace mTodo.Models
{
    public class TodoItem
    {
        public string Title { get; set; }
        public bool Completed { get; set; }
    }
}
