using System.Runtime.InteropServices;

namespace EVTELIN.Src
{
    /// <summary>
    /// C# Delegate 사용시에 Marshal process를 진행할수 있도록 설정
    /// P/Invoke 함수를 호출시 argument를 자동으로 Marshal 처리한다.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void DllMessageHandler([MarshalAs(UnmanagedType.LPWStr)] string str, int lenTemp);
}
