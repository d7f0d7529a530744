/*
 * Pairs an installment label with its value, both kept as strings.
 */
namespace EVTELIN.Src.Items
{
    class InstallmentItem
    {
        public string Installment { get; set; }
        public string Value { get; set; }
    }
}
