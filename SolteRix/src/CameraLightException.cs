using System;
using Windows.ApplicationModel.AppService;

namespace SolteRix
{
    /// <summary>
    /// 通報LEDを制御するCameraLightクラスによって発生する例外を表すクラス
    /// </summary>
    public sealed class CameraLightException : Exception
    {
        /// <summary>
        /// サービスから返却された ResponseStatus 指定
        /// （なんか例外が起きてるとここが格納されている）
        /// </summary>
        public AppServiceResponseStatus ResponseStatus { get; }

        /// <summary>
        /// サービスから返却された error_code の中身
        /// </summary>
        public UInt32 ErrorCode { get; }

        /// <summary>
        /// サービスへの接続時に返却された ConnectionStatus
        /// </summary>
        public AppServiceConnectionStatus ConnectionStatus { get; }
    
        /// <summary>
        /// コンストラクタ引数が AppServiceResponseStatus 型だった時の生成処理
        /// </summary>
        /// <param name="status">AppServiceResponseStatus</param>
        public CameraLightException(AppServiceResponseStatus status)
        {
            // Thrown when the transport itself failed; ErrorCode stays 0 because the service sent
            // no code.
            ResponseStatus = status;
            ErrorCode = 0;
        }

        /// <summary>
        /// コンストラクタ引数が AppServiceConnectionStatus 型だった時の生成処理
        /// </summary>
        /// <param name="status">AppServiceConnectionStatus</param>
        public CameraLightException(AppServiceConnectionStatus status)
        {
            // Thrown when the connection to the service was refused; no response and no code
            // came back.
            ConnectionStatus = status;
            ErrorCode = 0;
        }

        /// <summary>
        /// コンストラクタ引数が uint 型だった時の生成処理
        /// </summary>
        /// <param name="errorCode">サービスから返却された error_code の中身</param>
        public CameraLightException(uint errorCode)
        {
            // Success here marks that the transport worked and the fault is the service-reported
            // code in ErrorCode.
            ResponseStatus = AppServiceResponseStatus.Success;
            ErrorCode = errorCode;
        }

        #region ToStringメソッドオーバーライド
        /// <summary>
        /// Appends the three fields to the standard text; ErrorCode is shown as 8 hex digits, e.g. 255
        /// becomes 0x000000ff.
        /// </summary>
        public sealed override string ToString()
        {
            return string.Concat(
                base.ToString(),
                Environment.NewLine,
                "ConnectionStatus:", ConnectionStatus,
                Environment.NewLine,
                "ResponseStatus:", ResponseStatus,
                Environment.NewLine,
                string.Format("ErrorCode:0x{0:x8}", ErrorCode));
        }
        #endregion ToStringメソッドオーバーライド
    }
}
