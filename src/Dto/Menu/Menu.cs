/*
 * One menu line of an order, with place, item, price, count, amount and the options chosen for it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EVTELIN.Src.Dto.Menu
{
    public sealed class Menu
    {
        public string PlaceCode { get; set; }

        public string PlaceName { get; set; }

        /// <summary>
        /// Reads and writes the JSON name "pickNo" instead of the property name.
        /// </summary>
        [JsonProperty("pickNo")]
        public string PickupNo { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public int Price { get; set; }

        public int Count { get; set; }

        public int Amount { get; set; }

        /// <summary>
        /// Mapped to the JSON name "desc".
        /// </summary>
        [JsonProperty("desc")]
        public string Description { get; set; }

        /// <summary>
        /// Starts as an empty list, so a menu built in code, or read from JSON that leaves the
        /// field out, has no null options list.
        /// </summary>
        public List<Option> Options { get; set; } = new List<Option>();
    }
}
