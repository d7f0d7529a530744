/*
 * Response holding the list of policy terms as TermItem entries.
 */
using EVTELIN.Src.Items;
using System.Collections.Generic;

namespace EVTELIN.Src.ApiObjects.Res
{
    class PolicyList_Res : Common_Res
    {
        // 리스트
        public List<TermItem> policyList { set; get; }
    }
}
