namespace EVTELIN.Src.Items
{
  /// <summary>
  /// 회원관련 데이터 아이템
  /// </summary>
  /// <date>2022/10/05</date>
  public class CustomerItem
  {
    /// <summary>
    /// 식별 번호
    /// </summary>
    /// <remarks>
    /// api object 타입은 number
    /// </remarks>
    public string custSeq { get; set; }

    /// <summary>
    /// 가맹/일반 회원 구분
    /// </summary>
    /// <remarks>
    /// 000 : 일반
    /// 001 : 가맹
    /// </remarks>
    public string mmbsType { get; set; }

    /// <summary>
    /// 고객 이름
    /// </summary>
    public string custName { get; set; }

    /// <summary>
    /// 잔액
    /// </summary>
    public long totalAmount { get; set; }

    /// <summary>
    /// 회원 등록일
    /// </summary>
    public string regDate { get; set; }

    /// <summary>
    /// 사용할 수 있는 포인트
    /// </summary>
    public long useAbleAmt { get; set; }
  }
}
