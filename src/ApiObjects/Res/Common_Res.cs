using EVTELIN.Src.Comn;

namespace EVTELIN.Src.ApiObjects.Res
{
    /// <summary>
    /// Fields every reply shares. APICaller reads each reply as this type first to check the result
    /// code, then again as the type the caller asked for.
    /// </summary>
    public class Common_Res
    {
        // 결과 코드
        public string resultCode { set; get; }

        // 결과 메세지
        public string resultMsg { set; get; }

        // 실패 원인
        public Cause cause { set; get; }

        // 오류 파라미터명
        public string fieldName { set; get; }

        // 오류 파라미터값
        public string fieldValue { set; get; }

        /// <summary>
        /// Same test as APICaller.isSuccess: only the exact SUCCESS code counts.
        /// </summary>
        public bool isSuccess()
        {
            return APICaller.isSuccess(resultCode);
        }
    }
}
