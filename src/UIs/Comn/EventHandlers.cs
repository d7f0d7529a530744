/*
 * Holds only nested delegate types, used elsewhere as callback signatures; the close variants
 * carry a bool confirmation flag, and two of them add an object or string payload.
 */
using EVTELIN.UIs.CustomControls;

namespace EVTELIN.UIs.Comn {
	public class EventHandlers {
		public delegate void PopupCloseHandler(bool isConfirmed);
		public delegate void PopupCloseHandler2(bool isConfirmed, object response);
		public delegate void PopupCloseHandler3(bool isConfirmed, string useCoupon);
		public delegate void KeyBoardOpenHandler(bool isOpen);
		public delegate void PopupOpenHandler(PopupControl userControl);
		public delegate void BackToListHandler();
		public delegate void TabRefreshHandler(int TabIndex);

	}
}
