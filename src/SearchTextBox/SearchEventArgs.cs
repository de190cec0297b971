/*
 * Routed event data that carries a search keyword, a list of section strings and a SearchEventType
 * to routed event handlers.
 */
using System.Collections.Generic;
using System.Windows;

namespace SearchTextBox
{
    public class SearchEventArgs : RoutedEventArgs
    {
        public string Keyword { get; set; }

        public List<string> Sections { get; set; }

        public SearchEventType SearchEventType { get; set; }

        public SearchEventArgs()
        {
        }

        /// <summary>
        /// Sets RoutedEvent, which the parameterless constructor leaves unset.
        /// </summary>
        public SearchEventArgs(RoutedEvent routedEvent) : base(routedEvent)
        {
        }
    }
}
