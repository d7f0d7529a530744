/*
 * One date granularity: a code, its display caption and its date format pattern.
 */
using Newtonsoft.Json;
using System;

namespace EVTELIN.Src.Items
{
    public class DateTypeItem
    {
        public String DateType { get; set; }
        public String Value { get; set; }
        public string  DateTypeString { get; set; }
    }
}
