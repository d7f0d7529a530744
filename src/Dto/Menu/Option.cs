/*
 * A chosen menu option and its detail, each with a name and a price.
 */
using System.Xml.Serialization;

namespace EVTELIN.Src.Dto.Menu
{
    public sealed class Option
    {
        public string Name { get; set; }
        /// <summary>
        /// Has only a getter with an initializer, so every option reports a count of 1.
        /// </summary>
        public int Count { get; } = 1;
        public int Price { get; set; }
        public MenuOptionDetail Details { get; set; }
    }

    public sealed class MenuOptionDetail
    {
        public string Name { get; set; }
        public int Price { get; set; }
    }

}
