/*
 * Billing modes with explicit values 1 to 4, so the default value 0 matches no member.
 */
namespace EVTELIN.UIs.ViewModel
{
    public enum BillingMode
    {
        선인증거래 = 1,
        금액우선거래 = 2,
        금액등록 = 3,
        금액등록_QR = 4
    }
}
