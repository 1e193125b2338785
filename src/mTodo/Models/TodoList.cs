/*
 * Describes one list: its items, free-text note, kind, creation date, archive flag, and Blazorise
 * background and text colors.
 */
using Blazorise;
using System;
using System.Collections.Generic;

namespace mTodo.Models
{
    public enum NoteType
    {
        note,
        check
    }

    public class TodoList
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<TodoItem> TodoItems { get; set; }
        public string Note { get; set; }
        public NoteType NoteType { get; set; }
        public DateTime DateCreated { get; set; }
        public bool IsArchived { get; set; }
        /// <summary>
        /// Both color values can be turned into CSS class names by Utils.ColorToClass.
        /// </summary>
        public Background Color { get; set; }
        public TextColor TextColor { get; set; }
    }
}
