using Windows.Devices.Enumeration;
using Windows.Media.Capture;

namespace SolteRix
{
    /// <summary>
    /// 本体内蔵カメラの情報を格納するためのクラス定義
    /// 今回は位置，名称，実体の3種を含む状況にしています．
    /// 名称が持ってることの意味が判断しづらいかもですが
    /// 画面表示上名称を使うケースも多いので持たせてるイメージです．
    /// </summary>
    public sealed class Camera
    {
        /// <summary>
        /// 内蔵カメラの位置情報
        /// </summary>
        public Panel Location { get; private set; }

        /// <summary>
        /// 内蔵カメラの名称
        /// </summary>
        public string Name    { get; private set; }

        /// <summary>
        /// 内蔵カメラの実体（WinRTクラスのMediaCapture型）
        /// </summary>
        public MediaCapture Capture { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="location"></param>
        /// <param name="name"></param>
        /// <param name="capture"></param>
        public Camera(Panel location, string name, MediaCapture capture)
        {
            // Values are fixed at construction; the MediaCapture is stored as given, so ownership
            // and disposal stay with the caller.
            Location = location;
            Name = name;
            Capture = capture;
        }
    }
}
