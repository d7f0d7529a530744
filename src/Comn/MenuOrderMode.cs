namespace EVTELIN.Src.Comn
{
    /// <summary>
    /// Chooses what a menu order does: print an order sheet, open the POS screen, or cancel.
    /// </summary>
    internal enum MenuOrderMode
    {
        MENU_ORDER_SHEET,   // 주문서 출력
        MENU_POS_UI,        // POS 프로그램 열기
        MENU_ORDER_CANCEL,  // 주문 취소 처리
    }
}
