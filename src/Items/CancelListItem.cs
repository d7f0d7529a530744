/*
 * Holds one cancel-list row, extending Common_Res. The constructor sets the date, name, amount and
 * flags, and the remaining fields are set by property. Amount-like properties store the raw string
 * and return only the part before the first '.' when read.
 */
using EVTELIN.Src.ApiObjects.Res;
using System.Linq;

namespace EVTELIN.Src.Items
{
  public class CancelListItem : Common_Res
  {
    private string _amount;
    private string _saveAmt;
    private string _useAmt;
    private string _payReqAmt;
    /// <summary>
    /// Starts true, but the constructor always overwrites it with its ismodnorder argument.
    /// </summary>
    public bool isEvdanorOrder { get; set; } = true;

    public CancelListItem(string trdate, string crdtype, string amount, string isuse, bool iscanceled, bool ismodnorder)
    {
      orderDateTime = trdate;
      finName = crdtype;
      this.amount = amount;
      isUse = isuse;
      isCanceled = iscanceled;
      isEvdanorOrder = ismodnorder;
    }

    public string orderDateTime { get; set; }
    public string finName { get; set; }
    public string amount
    {
      get
      {
        // This getter has no null check, unlike saveAmt, so reading it throws if _amount is null.
        // For example, "15000.00" reads as "15000" and "" reads as "".
        return _amount.Split('.').First();
      }
      set
      {
        _amount = value;
      }
    }
    public string isUse { get; set; }
    public bool isCanceled { get; set; }

    //   취소 시 필요한 데이터
    public string orderSeq { get; set; }
    public string orderNum { get; set; }
    public string entryChannel { get; set; }
    public string finCd { get; set; }
    public string payTransSerial { get; set; }

    public string installment { get; set; } //할부개월
    public string mmbsType { get; set; }
    public string custSeq { get; set; }
    public string saveAmt 
    {
      get
      {
        // Null or empty gives string.Empty; otherwise "3000.5" reads as "3000". useAmt and
        // payReqAmt follow the same rule.
        return string.IsNullOrEmpty(_saveAmt) ? string.Empty : _saveAmt.Split('.').First();
      }
      set
      {
        _saveAmt = value;
      }
    }
    public string useAmt
    {
      get
      {
        return string.IsNullOrEmpty(_useAmt) ? string.Empty : _useAmt.Split('.').First();
      }
      set
      {
        _useAmt = value;
      }
    }
    public string couponUseCnt { get; set; }
    public string payReqAmt
    {
      get
      {
        return string.IsNullOrEmpty(_payReqAmt) ? string.Empty : _payReqAmt.Split('.').First();
      }
      set
      {
        _payReqAmt = value;
      }
    }
  }

}
