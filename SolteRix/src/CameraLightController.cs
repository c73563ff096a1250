/*
 * Opens an app service connection to a separate package, then drives a notification LED over it by
 * turning it on or off, lighting it for a set time, or asking its state. Instances come only from
 * CreateAsync, which opens the connection. A missing package or Unknown status still yields an
 * instance, with IsAvailable false, while other failed statuses throw CameraLightException. Each
 * request method checks IsAvailable, sends a ValueSet and passes the reply to
 * ThrowExceptionIfErrorResponse, and the two query methods then read JSON from res_data.
 * IsAvailable and the connection field are shared state that Dispose or a closed service clears,
 * after which requests throw InvalidOperationException.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Windows.ApplicationModel.AppService;
using Windows.Foundation.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using SolteRix.Common;

namespace SolteRix
{
    /// <summary>
    /// 通報LED（カメラライト）をAppService経由で制御する機能を
    /// 外部から利用できるようにするクラス．
    /// </summary>
    public sealed class CameraLightController : IDisposable
    {
        /// <summary>
        /// Null until InitializeAsync runs, and null again once CloseCameraLightAppService takes
        /// it; request methods use it only after checking IsAvailable.
        /// </summary>
        private AppServiceConnection _cameraLightAppService;

        /// <summary>
        /// True only after a successful open with the close handler attached; false when the
        /// package is missing, the status is Unknown, or the connection has been released.
        /// </summary>
        public bool IsAvailable { get; private set; }

        /// <summary>
        /// コンストラクタ（CreateAsync()経由でしか呼ばれない想定のため，privateアクセス指定しています）
        /// </summary>
        private CameraLightController()
        {
        }

        /// <summary>
        /// リソース解放処理
        /// </summary>
        public void Dispose()
        {
            // Shares the release path with ServiceClosed, so a second Dispose, or a Dispose after
            // the service closed, finds the field already null and releases nothing twice.
            CloseCameraLightAppService();
        }

        /// <summary>
        /// このクラスのインスタンスを生成する（並びにAppService接続処理を完了する）メソッド．
        /// コンストラクタで実施するとブロッキングしてしまうので
        /// 理解しづらい事情もあってちょっと不遇な非同期パターンですがご了承ください．
        /// </summary>
        /// <returns>接続処理完了後インスタンス</returns>
        public static async Task<CameraLightController> CreateAsync()
        {
            // The constructor does no I/O; the connection is awaited here instead, and any
            // exception from InitializeAsync propagates out of CreateAsync.
            var instance = new CameraLightController();
            await instance.InitializeAsync();
            return instance;
        }

        /// <summary>
        /// 通報LEDを利用するためのAppService接続処理
        /// </summary>
        /// <returns></returns>
        private async Task InitializeAsync()
        {
            _cameraLightAppService = new AppServiceConnection
            {
                AppServiceName = "com.lorvolin.pac.access.cameralight",
                PackageFamilyName = "Lorvolin.Pac.Access.Service_3s0tb2h0xswt4"
            };

            // com.lorvolin.pac.access.serviceパッケージをインストールしていない場合はIsAvailable=falseにして処理を抜ける
            var connectionStatus = await _cameraLightAppService.OpenAsync();
            // These two statuses count as the feature being absent rather than an error: the
            // instance is still returned, and every request method then throws
            // InvalidOperationException.
            if (connectionStatus == AppServiceConnectionStatus.AppNotInstalled ||
                connectionStatus == AppServiceConnectionStatus.Unknown)
            {
                IsAvailable = false;
                return;
            }
            else if (connectionStatus != AppServiceConnectionStatus.Success)
            {
                // Any other failed status aborts creation, so CreateAsync throws and no instance
                // reaches the caller; the connection is released first.
                CloseCameraLightAppService();
                throw new CameraLightException(connectionStatus);
            }

            // 接続が途中で切れたらAppServiceを解放する．
            _cameraLightAppService.ServiceClosed += _cameraLightAppService_ServiceClosed;

            // Set only after the ServiceClosed handler is attached, so a later close event can
            // reset it.
            IsAvailable = true;
        }

        /// <summary>
        /// AppServiceの接続が切れた際に呼ばれる処理．アプリとしては何もしないのでリソース解放だけ．
        /// </summary>
        /// <param name="sender">AppServiceの接続</param>
        /// <param name="args">AppServiceの接続が切れた際のイベント引数（特に使ってはいない）</param>
        private async void _cameraLightAppService_ServiceClosed(AppServiceConnection sender, AppServiceClosedEventArgs args)
        {
            // Runs the release on a thread-pool task rather than on the thread raising the event.
            await Task.Run(() => CloseCameraLightAppService());
        }

        /// <summary>
        /// AppServiceリソースを解放して null で初期化しておく
        /// </summary>
        private void CloseCameraLightAppService()
        {
            // Cleared before the connection is disposed, so request methods that check it stop
            // using the connection.
            IsAvailable = false;
            // Taking the connection and clearing the field in one step guards against double
            // release when Dispose and ServiceClosed run at once, or when it was never opened.
            Interlocked.Exchange(ref _cameraLightAppService, null)?.Dispose();
        }

        /// <summary>
        /// Checks two layers in order: the transport status of the AppService reply, then the
        /// service's own error_code string. An empty or null error_code, including a non-string
        /// value turned into null by the cast, passes.
        /// </summary>
        private void ThrowExceptionIfErrorResponse(AppServiceResponse response)
        {
            // AppServiceの応答ステータスが成功でない場合
            if (response.Status != AppServiceResponseStatus.Success)
            {
                throw new CameraLightException(response.Status);
            }

            // cameralightで返ってきた error_code が空でない場合
            string errorCodeStr = response.Message["error_code"] as string;
            if (!string.IsNullOrEmpty(errorCodeStr))
            {
                // uint.Parse reads a decimal string, so "12" becomes ErrorCode 12; a non-numeric
                // value throws FormatException instead of CameraLightException.
                throw new CameraLightException(uint.Parse(errorCodeStr));
            }
        }

        /// <summary>
        /// 通報 LED 点灯処理
        /// </summary>
        /// <returns></returns>
        public async Task SetCameraLightOnAsync()
        {
            if (!IsAvailable)
            {
                throw new InvalidOperationException();
            }
            // Every request carries the same four keys; only req_action and req_data differ
            // between methods, and req_data is JSON text, an empty object when there is no
            // argument.
            var cameraLightOnMessage = new ValueSet
            {
                {"service_name", "CameraLight"},
                {"req_version", "1.0"},
                {"req_action", "SetCameraLightOn"},
                {"req_data", "{}"}
            };
            var response = await _cameraLightAppService.SendMessageAsync(cameraLightOnMessage);
            // Throws on any failure, so a completed task means the service accepted the request.
            ThrowExceptionIfErrorResponse(response);
        }

        /// <summary>
        /// 通報LED消灯処理
        /// </summary>
        /// <returns></returns>
        public async Task SetCameraLightOffAsync()
        {
            if (!IsAvailable)
            {
                throw new InvalidOperationException();
            }
            var cameraLightOffMessage = new ValueSet
            {
                {"service_name", "CameraLight"},
                {"req_version", "1.0"},
                {"req_action", "SetCameraLightOff"},
                {"req_data", "{}"}
            };
            var response = await _cameraLightAppService.SendMessageAsync(cameraLightOffMessage);
            ThrowExceptionIfErrorResponse(response);
        }

        /// <summary>
        /// 通報LED状態(赤灯時間)取得処理
        /// </summary>
        /// <returns>通報LED状態(赤灯時間)</returns>
        public async Task<byte> GetCameraLightTimeAsync()
        {
            if (!IsAvailable)
            {
                throw new InvalidOperationException();
            }
            var getCameraLightTimeMessage = new ValueSet
            {
                {"service_name", "CameraLight"},
                {"req_version", "1.0"},
                {"req_action", "GetCameraLightTime"},
                {"req_data", "{}"}
            };
            var response = await _cameraLightAppService.SendMessageAsync(getCameraLightTimeMessage);
            ThrowExceptionIfErrorResponse(response);
            // res_data is a JSON string read into the nested data class, whose time member becomes
            // the returned byte.
            return JsonSerializer.Deserialize<GetCameraLightTimeResponseData>(response.Message["res_data"] as string).Time;
        }

        /// <summary>
        /// 一定時間のみ点灯する処理
        /// </summary>
        /// <param name="time">点灯時間</param>
        /// <returns></returns>
        public async Task TurnCameraLightOnForTimeAsync(Byte time)
        {
            if (!IsAvailable)
            {
                throw new InvalidOperationException();
            }
            // req_data is built by hand: time 5 gives { "time":5 }, the doubled braces escaping
            // the format braces; as a byte, the value stays within 0 to 255.
            var turnCameraLightOnForTimeMessage = new ValueSet
            {
                {"service_name", "CameraLight"},
                {"req_version", "1.0"},
                {"req_action", "TurnCameraLightOnForTime"},
                {"req_data", String.Format("{{ \"time\":{0} }}", time)}
            };
            var response = await _cameraLightAppService.SendMessageAsync(turnCameraLightOnForTimeMessage);
            ThrowExceptionIfErrorResponse(response);
        }

        /// <summary>
        /// 通報LED状態(通報有無)取得処理
        /// </summary>
        /// <returns>通報LED状態(通報有無)</returns>
        public async Task<bool> IsCameraLightOnAsync()
        {
            if (!IsAvailable)
            {
                throw new InvalidOperationException();
            }
            var isCameraLightOnMessage = new ValueSet
            {
                {"service_name", "CameraLight"},
                {"req_version", "1.0"},
                {"req_action", "IsCameraLightOn"},
                {"req_data", "{}"}
            };
            var response = await _cameraLightAppService.SendMessageAsync(isCameraLightOnMessage);
            ThrowExceptionIfErrorResponse(response);
            // The reply's turned_on member becomes the returned flag.
            return JsonSerializer.Deserialize<IsCameraLightOnResponseData>(response.Message["res_data"] as string).IsTurnedOn;
        }

        // 以下単なるJSONシリアライズ/デシリアライズ用のデータターゲット．

        [DataContract]
        private sealed class GetCameraLightTimeResponseData
        {
            /// <summary>
            /// The DataMember name must match the key in the service's reply; the C# property name
            /// is independent of it.
            /// </summary>
            [DataMember(Name = "time")]
            public byte Time { get; set; }
        }

        [DataContract]
        private sealed class IsCameraLightOnResponseData
        {
            /// <summary>
            /// Maps the reply key turned_on onto IsTurnedOn.
            /// </summary>
            [DataMember(Name = "turned_on")]
            public bool IsTurnedOn { get; set; }
        }
    }
}
