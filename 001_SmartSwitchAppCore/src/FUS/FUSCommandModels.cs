namespace SmartSwitchApp.Core.FUS
{
    /// <summary>
    /// FUS 명령 모델
    /// </summary>
    internal class ObexCommand
    {
        /// <summary>
        /// The fields are public and unchecked, so any value, including a negative try count, is
        /// stored as given.
        /// </summary>
        public int _nJobID;                              // Job ID
        public Core.Models.CommandType _enObexEnum;                     // CommandType
        public int _nTryCount;                           // 시도 카운트
        public bool _bShowResponsePopup;                 // 응답 팝업 표시 여부
        public OBEX_ODE_REQUEST _odeRequest;             // ODE 요청

        public ObexCommand()
        {
            _nJobID = 0;
            // An instance that is never set still names a real command, a battery level query,
            // rather than an empty value.
            _enObexEnum = Core.Models.CommandType.FUS_BatteryGetLevel;  // 기본값으로 배터리 레벨 조회 설정
            _nTryCount = 0;
            _bShowResponsePopup = false;

            // CHECK_NONE marks that no ODE request goes with the command.
            _odeRequest = OBEX_ODE_REQUEST.OBEX_ODE_REQUEST_CHECK_NONE;
        }

        /// <summary>
        /// OBEX 명령 설정
        /// </summary>
        /// <param name="nJobID">작업 ID</param>
        /// <param name="ocCommand">OBEX 명령</param>
        /// <param name="nTryCount">시도 횟수</param>
        /// <param name="bShowResponsePopup">응답 팝업 표시 여부</param>
        public void SetObexCommand(int nJobID, Core.Models.CommandType ocCommand, int nTryCount = 0, bool bShowResponsePopup = false)
        {
            // Only these four fields are overwritten. _odeRequest keeps whatever it held before,
            // so a reused instance carries its earlier ODE request unless SetObexOdeCommand is
            // called.
            _nJobID = nJobID;
            _enObexEnum = ocCommand;
            _nTryCount = nTryCount;
            _bShowResponsePopup = bShowResponsePopup;
        }

        /// <summary>
        /// ODE OBEX 명령 설정
        /// </summary>
        /// <param name="nJobID">작업 ID</param>
        /// <param name="ocCommand">OBEX 명령</param>
        /// <param name="odeRequest">ODE 요청</param>
        /// <param name="nTryCount">시도 횟수</param>
        /// <param name="bShowResponsePopup">응답 팝업 표시 여부</param>
        public void SetObexOdeCommand(int nJobID, Core.Models.CommandType ocCommand, OBEX_ODE_REQUEST odeRequest,
                                     int nTryCount = 0, bool bShowResponsePopup = false)
        {
            // 기본 명령 설정
            SetObexCommand(nJobID, ocCommand, nTryCount, bShowResponsePopup);

            // 추가 ODE 파라미터 설정
            _odeRequest = odeRequest;
        }
    }

    /// <summary>
    /// FUS OBEX 전송 파라미터
    /// </summary>
    internal class FUSSendObexParam
    {
        public OBEX_COMMAND ObexCM;
        public OBEX_ODE_REQUEST OdeRequest;
        public Core.Models.CommandType enObexCommand;
        public string strDeviceID;
        public int nTryCount;

        /// <summary>
        /// Same defaults as ObexCommand: no OBEX command, no ODE request and a battery level query.
        /// </summary>
        public FUSSendObexParam()
        {
            ObexCM = OBEX_COMMAND.OBEX_CM_NONE;
            OdeRequest = OBEX_ODE_REQUEST.OBEX_ODE_REQUEST_CHECK_NONE;
            enObexCommand = Core.Models.CommandType.FUS_BatteryGetLevel;  // 기본값으로 배터리 레벨 조회 설정
            // Starts as an empty string rather than null, so the device ID can be read before it
            // is set.
            strDeviceID = "";
            nTryCount = 0;
        }

        /// <summary>
        /// 소멸자
        /// </summary>
        ~FUSSendObexParam()
        {
            ObexCM = OBEX_COMMAND.OBEX_CM_NONE;
            OdeRequest = OBEX_ODE_REQUEST.OBEX_ODE_REQUEST_CHECK_NONE;
            strDeviceID = "";
            nTryCount = 0;
        }
    }
}
