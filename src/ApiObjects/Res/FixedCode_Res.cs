using System.Collections.Generic;

namespace EVTELIN.Src.ApiObjects.Res
{
    /// <summary>
    /// Reply listing the fixed codes bound to each table or seat.
    /// </summary>
    public class FixedCode_Res : Common_Res
    {
        // 테이블(좌석)별 고정 코드 리스트 개수
        public string fixedCodeListCnt { set; get; }

        // 테이블(좌석)별 고정 코드
        public List<string> fixedCodeList { set; get; }
    }
}
