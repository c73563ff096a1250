/*
 * Runs a camera page that keeps one camera controller, which drives the preview element, and an
 * optional stand light controller, and keeps every control in step with them. A null
 * _cameraController means no preview: SetupPreviewAsync creates and starts one, and
 * TeardownPreviewAsync stops, disposes and clears it. Both are called from navigation, app suspend
 * and resume, the sound-level changes taken as the page being hidden or shown, and the start and
 * stop buttons. _isRequiredToRestartPreview carries a stop caused by one of these events over to
 * the matching return. Device handlers check IsCameraPreviewing first and then use the
 * null-forgiving operator, and each state change ends in UpdateAllUI, which rebuilds all controls
 * from the current state.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.Devices.Enumeration;
using Windows.Foundation;
using Windows.Media;
using Windows.Media.Capture;
using Windows.Media.Devices;
using Windows.Media.MediaProperties;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.UI.Core;
using Windows.UI.Xaml;
using SolteRix.Common;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace SolteRix
{
    public sealed partial class MainPage
    {
        // カメラデバイス本体を操作するコントローラ
        private CameraController? _cameraController;

        // カメラスタンドに接続されているライトを操作するコントローラ
        private CameraLightController? _lightController;

        // 画面非表示やサスペンドでカメラを停止した場合に、復帰時にプレビューを再開するためのフラグ
        private bool _isRequiredToRestartPreview;

        // 使用するカメラの優先順
        // (1) 背面カメラ
        // (2) 前面カメラ
        private readonly Windows.Devices.Enumeration.Panel[] UseCameraList =
        {
            Windows.Devices.Enumeration.Panel.Back,
            Windows.Devices.Enumeration.Panel.Front
        };

        /// <summary>
        /// Every handler that catches an exception writes it here with the handler's name and does
        /// not rethrow, so a failed device call only leaves a log entry.
        /// </summary>
        private Logger _logger = new();

        // 録画ファイルの保存先
        private IStorageFolder _recordSaveFolder = KnownFolders.PicturesLibrary;

        public MainPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The three subscriptions are made on each navigation to the page and removed in
        /// OnNavigatedFrom, so they never stack up. This method has no try/catch, unlike the button
        /// handlers.
        /// </summary>
        protected override async void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // アプリのサスペンド・復帰と画面の表示状態の変化を監視する
            Application.Current.Suspending += Current_Suspending;
            Application.Current.Resuming += Current_Resuming;
            SystemMediaTransportControls.GetForCurrentView().PropertyChanged += MainPage_PropertyChanged;

            // 画面復帰時に再びカメラを使えるようにする
            if (_isRequiredToRestartPreview)
            {
                // SetupPreviewAsync returns at once when a controller already exists, so this call
                // and the one below start the camera only once. Clearing the flag keeps a later
                // resume or unmute from setting it up again.
                await SetupPreviewAsync();
                _isRequiredToRestartPreview = false;
            }

            // カメラスタンドのライトとカメラを初期化して、画面を更新
            await SetupCameraLightAsync();
            await SetupPreviewAsync();

            // This call is still needed when SetupPreviewAsync skipped its own refresh because a
            // controller already existed, so that the light controls follow the new light
            // controller.
            UpdateAllUI();
        }

        /// <summary>
        /// The handlers are removed first, so a suspend or sound-level change during the teardown
        /// below can no longer reach this page.
        /// </summary>
        protected override async void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            Application.Current.Suspending -= Current_Suspending;
            Application.Current.Resuming -= Current_Resuming;
            SystemMediaTransportControls.GetForCurrentView().PropertyChanged -= MainPage_PropertyChanged;

            // キャプチャ画面から退去するときには、カメラを使わなくするため、
            // キャプチャ処理を停止する
            _ = await TeardownPreviewAsync();
            // The refresh inside TeardownPreviewAsync ran while the light controller still
            // existed, so the UpdateAllUI call below is what disables the light controls.
            TeardownCameraLight();

            UpdateAllUI();
        }

        /// <summary>
        /// No deferral or try/catch is used here. The flag is cleared only after the setup
        /// completes, so if the setup throws, the flag is still set.
        /// </summary>
        private async void Current_Resuming(object sender, object e)
        {
            // プロセスの復帰時に再びカメラを使えるようにする
            if (_isRequiredToRestartPreview)
            {
                await SetupPreviewAsync();
                _isRequiredToRestartPreview = false;
            }
        }

        private async void Current_Suspending(object sender, SuspendingEventArgs e)
        {
            // プロセスがサスペンドした場合に、カメラを使わなくするため、
            // キャプチャ処理を停止する
            // (注: 停止した場合のみ、復帰時にプレビューを再開する)
            SuspendingDeferral deferral = e.SuspendingOperation.GetDeferral();
            // The deferral keeps the process from being suspended until the teardown finishes. The
            // flag is raised only if a controller existed, and one raised when the page was hidden
            // stays, so resuming restarts the preview only when it was stopped for one of these.
            _isRequiredToRestartPreview |= await TeardownPreviewAsync();
            deferral.Complete();
        }

        /// <summary>
        /// RunAsync takes a void-returning handler, so the async lambda runs as async void. The
        /// outer await ends when the lambda reaches its first await, not when the teardown or setup
        /// has finished.
        /// </summary>
        private async void MainPage_PropertyChanged(SystemMediaTransportControls sender, SystemMediaTransportControlsPropertyChangedEventArgs args)
        {
            // 画面の表示有無でカメラの使用有無を切り替える
            // PropertyChangedはUIスレッド以外から呼ばれるため、ディスパッチャ経由で処理する
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
            {
                // The try/catch sits inside the lambda because an exception from an async void
                // lambda cannot reach the outer await.
                try
                {
                    // 画面が非表示になったら、カメラの使用を止める
                    if (sender.SoundLevel == SoundLevel.Muted)
                    {
                        // A muted sound level is taken as the page being hidden. The flag records
                        // whether a controller was really released, here or by an earlier event,
                        // so a later unmute restarts only what was stopped and does not start a
                        // camera the user had stopped by hand.
                        _isRequiredToRestartPreview |= await TeardownPreviewAsync();
                    }

                    // 前面に戻れば、カメラを使い始める
                    else if (_isRequiredToRestartPreview)
                    {
                        // Any sound level other than Muted counts as shown. Example: hidden →
                        // TeardownPreviewAsync returns true → flag true; shown again → setup runs
                        // → flag false; a second unmute then does nothing.
                        await SetupPreviewAsync();
                        _isRequiredToRestartPreview = false;
                    }
                }
                catch (Exception ex)
                {
                    _logger.Write(ex.ToString(), nameof(MainPage_PropertyChanged));
                }
            });
        }

        // 設定パネルとカメラ操作パネルの表示を切り替える
        private void ShowSettingToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            // The two panels are always swapped together, so exactly one of them is visible at a
            // time.
            CameraControlPanel.Visibility = Visibility.Collapsed;
            CameraSettingPanel.Visibility = Visibility.Visible;
        }
        private void ShowSettingToggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
            CameraControlPanel.Visibility = Visibility.Visible;
            CameraSettingPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The button is disabled while previewing, and SetupPreviewAsync does nothing if a
        /// controller exists. This path never touches the restart flag.
        /// </summary>
        private async void PreviewStartButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                await SetupPreviewAsync();
            }
            catch (Exception ex)
            {
                _logger.Write(ex.ToString(), nameof(PreviewStartButton_Click));
            }
        }

        /// <summary>
        /// The result is ignored, so a manual stop raises no restart flag, and any flag set earlier
        /// stays as it was.
        /// </summary>
        private async void PreviewStopButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _ = await TeardownPreviewAsync();
            }
            catch (Exception ex)
            {
                _logger.Write(ex.ToString(), nameof(PreviewStopButton_Click));
            }
        }

        /// <summary>
        /// All three focus radio buttons share this handler, and the sender picks the mode. A
        /// sender that is none of them changes nothing.
        /// </summary>
        private void FocusRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (_cameraController == null || _cameraController.ActiveCamera == null)
            {
                return;
            }

            try
            {
                var focusSetting = _cameraController.ActiveCamera.Capture.VideoDeviceController.Focus;
                var focusSettingCapabilities = focusSetting.Capabilities;
                if (sender == FocusAutoRadioButton)
                {
                    if (focusSettingCapabilities.AutoModeSupported)
                    {
                        focusSetting.TrySetAuto(true);
                    }
                }
                else if (sender == FocusFarRadioButton)
                {
                    // Auto focus is switched off first so that the fixed position holds. Far uses
                    // the capability minimum and Near uses the maximum, the same mapping
                    // UpdateFocusRadioButtons uses to check the buttons.
                    if (focusSettingCapabilities.AutoModeSupported)
                    {
                        focusSetting.TrySetAuto(false);
                    }
                    if (focusSettingCapabilities.Supported)
                    {
                        focusSetting.TrySetValue(focusSettingCapabilities.Min);
                    }
                }
                else if (sender == FocusNearRadioButton)
                {
                    if (focusSettingCapabilities.AutoModeSupported)
                    {
                        focusSetting.TrySetAuto(false);
                    }
                    if (focusSettingCapabilities.Supported)
                    {
                        focusSetting.TrySetValue(focusSettingCapabilities.Max);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Write(ex.ToString(), nameof(FocusRadioButton_Checked));
            }
        }

        /// <summary>
        /// IsCameraPreviewing has ensured that the controller and its active camera exist, which is
        /// why the null-forgiving operator below holds.
        /// </summary>
        private async void ImageCaptureButton_Click(object sender, RoutedEventArgs e)
        {
            if (!IsCameraPreviewing())
            {
                return;
            }

            try
            {
                await _cameraController!.TakePhotoAsync();
            }
            catch (Exception ex)
            {
                _logger.Write(ex.ToString(), nameof(ImageCaptureButton_Click));
            }
        }

        /// <summary>
        /// The folder passed is whatever _recordSaveFolder holds at the time of the click. The
        /// refresh afterwards swaps the enabled state of Start and Stop according to IsRecording.
        /// </summary>
        private async void StartRecordButton_Click(object sender, RoutedEventArgs e)
        {
            if (!IsCameraPreviewing())
            {
                return;
            }

            try
            {
                await _cameraController!.StartRecordAsync(_recordSaveFolder);

                // 設定項目の表示状態更新
                UpdateRecordingControls(IsCameraPreviewing(), IsCameraRecording());
            }
            catch (Exception ex)
            {
                _logger.Write(ex.ToString(), nameof(StartRecordButton_Click));
            }
        }

        /// <summary>
        /// Runs only while a preview exists. The refresh afterwards re-enables Start once
        /// IsRecording has gone false.
        /// </summary>
        private async void StopRecordButton_Click(object sender, RoutedEventArgs e)
        {
            if (!IsCameraPreviewing())
            {
                return;
            }

            try
            {
                await _cameraController!.StopRecordAsync();

                // 設定項目の表示状態更新
                UpdateRecordingControls(IsCameraPreviewing(), IsCameraRecording());
            }
            catch (Exception ex)
            {
                _logger.Write(ex.ToString(), nameof(StopRecordButton_Click));
            }
        }

        /// <summary>
        /// Only the folder used by later recordings changes. A recording already running keeps the
        /// folder it was started with.
        /// </summary>
        private async void SaveRecordingDirectoryButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FolderPicker openPicker = new();
                openPicker.FileTypeFilter.Add("*");
                openPicker.SuggestedStartLocation = PickerLocationId.PicturesLibrary;

                StorageFolder? folder = await openPicker.PickSingleFolderAsync();
                // A cancelled picker returns null, and the previous folder is kept.
                if (folder != null)
                {
                    _recordSaveFolder = folder;
                    // The new location shows in RecordingPathTextBox only while previewing,
                    // because UpdateRecordingControls blanks it otherwise.
                    UpdateRecordingControls(IsCameraPreviewing(), IsCameraRecording());
                }
            }
            catch (Exception ex)
            {
                _logger.Write(ex.ToString(), nameof(SaveRecordingDirectoryButton_Click));
            }
        }

        /// <summary>
        /// The light state is read from the controller each time rather than cached, and the
        /// opposite state is then set.
        /// </summary>
        private async void LightTurnOnOffButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_lightController == null)
                {
                    // ボタン有効化の時点でライトコントローラの初期化確認済み
                    return;
                }

                var isCurrentTurnOn = await _lightController.IsCameraLightOnAsync();
                if (isCurrentTurnOn)
                {
                    await _lightController.SetCameraLightOffAsync();
                }
                else
                {
                    await _lightController.SetCameraLightOnAsync();
                }
            }
            catch (Exception ex)
            {
                _logger.Write(ex.ToString(), nameof(LightTurnOnOffButton_Click));
            }
        }

        /// <summary>
        /// byte.TryParse accepts only whole numbers from 0 to 255. Example: "30" turns the light on
        /// for 30, while "300", "-1" or empty text parse to nothing and the click does nothing.
        /// </summary>
        private async void LightTurnOnForTimeButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ボタン有効化の時点でライトコントローラの初期化確認済み
                if (_lightController != null
                    && byte.TryParse(LightSetTimeTextBox.Text, out byte lightOnTime))
                {
                    await _lightController.TurnCameraLightOnForTimeAsync(lightOnTime);
                }
            }
            catch (Exception ex)
            {
                _logger.Write(ex.ToString(), nameof(LightTurnOnForTimeButton_Click));
            }
        }

        /// <summary>
        /// The value read is shown with its default ToString form and is not validated.
        /// </summary>
        private async void LightReadTimeButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ボタン有効化の時点でライトコントローラの初期化確認済み
                if (_lightController != null)
                {
                    var lightTime = await _lightController.GetCameraLightTimeAsync();
                    LightReadTimeTextBox.Text = lightTime.ToString();
                }
            }
            catch (Exception ex)
            {
                _logger.Write(ex.ToString(), nameof(LightReadTimeButton_Click));
            }
        }

        /// <summary>
        /// Rebuilding the list in UpdateActiveCameraComboBox raises this event too. Clearing the
        /// list gives a null item, and re-selecting the active camera fails the comparison below,
        /// so neither starts a preview.
        /// </summary>
        private async void ActiveCameraComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var selectItem = (ActiveCameraComboBox.SelectedItem as ComboBoxItem)?.Tag as Camera;
                if (!IsCameraPreviewing() || selectItem == null)
                {
                    return;
                }

                // 選択したカメラが変わったときのみ処理
                if (_cameraController!.ActiveCamera != selectItem)
                {
                    await _cameraController.StartPreviewAsync(selectItem);
                    UpdateAllUI();
                }
            }
            catch (Exception ex)
            {
                _logger.Write(ex.ToString(), nameof(ActiveCameraComboBox_SelectionChanged));
            }
        }

        /// <summary>
        /// Unlike the camera list, the selected format is applied directly, with no comparison to
        /// the current one, and no UI refresh follows.
        /// </summary>
        private async void ResolutionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var selectItem = (ResolutionComboBox.SelectedItem as ComboBoxItem)?.Tag as VideoEncodingProperties;
                if (selectItem == null || !IsCameraPreviewing())
                {
                    return;
                }

                await _cameraController!.ActiveCamera!.Capture.VideoDeviceController.SetMediaStreamPropertiesAsync(MediaStreamType.VideoPreview, selectItem);
            }
            catch (Exception ex)
            {
                _logger.Write(ex.ToString(), nameof(ResolutionComboBox_SelectionChanged));
            }
        }

        /// <summary>
        /// The slider range is set from the device's Min, Max and Step in UpdateBrightnessSlider,
        /// so NewValue normally lies within what the device reports.
        /// </summary>
        private void BrightnessSlider_ValueChanged(object sender, Windows.UI.Xaml.Controls.Primitives.RangeBaseValueChangedEventArgs e)
        {
            if (!IsCameraPreviewing())
            {
                return;
            }

            try
            {
                var brightnessSetting = _cameraController!.ActiveCamera!.Capture.VideoDeviceController.Brightness;
                var brightnessSettingCapabilities = brightnessSetting.Capabilities;
                if (brightnessSettingCapabilities.AutoModeSupported)
                {
                    // Auto brightness is switched off first so that the slider value holds.
                    brightnessSetting.TrySetAuto(false);
                }
                if (brightnessSettingCapabilities.Supported)
                {
                    brightnessSetting.TrySetValue(e.NewValue);
                }
            }
            catch (Exception ex)
            {
                _logger.Write(ex.ToString(), nameof(BrightnessSlider_ValueChanged));
            }
        }

        /// <summary>
        /// A controller is created only when none exists. If it reports no cameras, no preview
        /// starts, but the controller is still kept, so further calls do nothing until a teardown
        /// clears it.
        /// </summary>
        private async Task SetupPreviewAsync()
        {
            if (_cameraController == null)
            {
                // カメラコントローラの初期化
                _cameraController = await CameraController.CreateAsync(PreviewCaptureElement, UseCameraList);

                // 見つかったカメラのうち最初の1つでプレビューを開始
                if (_cameraController.Cameras.Count() > 0)
                {
                    // First() takes the first entry of the controller's Cameras list.
                    await _cameraController.StartPreviewAsync(_cameraController.Cameras.First());
                }

                // 条件により変化する項目を更新
                UpdateAllUI();
            }
        }

        /// <summary>
        /// Returns true only when a controller was actually released. The suspend and hide handlers
        /// use this result to set the restart flag.
        /// </summary>
        private async Task<bool> TeardownPreviewAsync()
        {
            if (_cameraController == null)
            {
                return false;
            }
            // The preview is stopped before disposing, and the field is cleared before the
            // refresh, so UpdateAllUI already sees no preview.
            await _cameraController.StopPreviewAsync();
            _cameraController.Dispose();
            _cameraController = null;

            UpdateAllUI();

            return true;
        }

        /// <summary>
        /// Every handler that uses the null-forgiving operator on the controller or ActiveCamera
        /// relies on both checks here.
        /// </summary>
        private bool IsCameraPreviewing()
        {
            return _cameraController != null && _cameraController.ActiveCamera != null;
        }
        private bool IsCameraRecording()
        {
            return _cameraController != null && _cameraController.IsRecording;
        }

        /// <summary>
        /// A controller that reports itself unavailable is disposed and dropped, so a non-null
        /// _lightController was available at setup. IsLightAvailable still checks IsAvailable
        /// again.
        /// </summary>
        private async Task SetupCameraLightAsync()
        {
            _lightController = await CameraLightController.CreateAsync();
            if (_lightController.IsAvailable == false)
            {
                _lightController.Dispose();
                _lightController = null;
            }
        }

        private void TeardownCameraLight()
        {
            if (_lightController != null)
            {
                _lightController.Dispose();
                _lightController = null;
            }
        }

        private bool IsLightAvailable()
        {
            return _lightController != null && _lightController.IsAvailable;
        }

        /// <summary>
        /// The three states are read once and passed down. Each Update method first resets its
        /// controls to disabled, then enables them from these flags and the device capabilities.
        /// </summary>
        private void UpdateAllUI()
        {
            var isPreviewing = IsCameraPreviewing();
            var isRecording = IsCameraRecording();
            var isLightAvailable = IsLightAvailable();

            // 設定画面ボタン
            ShowSettingToggleButton.IsEnabled = isPreviewing;
            // カメラプレビュー有効化ボタン
            UpdatePreviewButtons(isPreviewing);
            // フォーカス有効化ボタン
            UpdateFocusRadioButtons(isPreviewing);
            // 撮影ボタン
            UpdateImageCaptureButton(isPreviewing);
            // 録画制御
            UpdateRecordingControls(isPreviewing, isRecording);
            // ライト制御
            UpdateLightControls(isLightAvailable);
            // アクティブカメラ一覧
            UpdateActiveCameraComboBox(isPreviewing);
            // Resolution一覧
            UpdateResolutionComboBox(isPreviewing);
            // 明るさ
            UpdateBrightnessSlider(isPreviewing);
        }

        private void UpdatePreviewButtons(bool isCameraPreviewing)
        {
            PreviewStartButton.IsEnabled = !isCameraPreviewing;
            PreviewStopButton.IsEnabled = isCameraPreviewing;
        }

        /// <summary>
        /// Setting IsChecked here changes only the display. autoSetting stays false when auto mode
        /// is unsupported, because the short-circuit then skips TryGetAuto.
        /// </summary>
        private void UpdateFocusRadioButtons(bool isCameraPreviewing)
        {
            FocusAutoRadioButton.IsEnabled = false;
            FocusAutoRadioButton.IsChecked = false;
            FocusNearRadioButton.IsEnabled = false;
            FocusNearRadioButton.IsChecked = false;
            FocusFarRadioButton.IsEnabled = false;
            FocusFarRadioButton.IsChecked = false;
            if (isCameraPreviewing)
            {
                // フォーカス自動/手動設定有効化
                var focusSetting = _cameraController!.ActiveCamera!.Capture.VideoDeviceController.Focus;
                var focusSettingCapabilities = focusSetting.Capabilities;
                bool autoSetting = false;
                if (focusSettingCapabilities.AutoModeSupported && focusSetting.TryGetAuto(out autoSetting))
                {
                    FocusAutoRadioButton.IsEnabled = true;
                    FocusAutoRadioButton.IsChecked = autoSetting;
                }

                // 現在のフォーカス位置が取得できた場合のみ、近距離/遠距離の状態を反映する
                if (focusSettingCapabilities.Supported && focusSetting.TryGetValue(out double focusValue))
                {
                    FocusNearRadioButton.IsEnabled = true;
                    // Example: Min 0, Max 100, value 100 and auto off → Near checked and Far
                    // unchecked. With auto on, neither is checked, even at an end of the range.
                    FocusNearRadioButton.IsChecked = (focusSettingCapabilities.Max == focusValue && !autoSetting);
                    FocusFarRadioButton.IsEnabled = true;
                    FocusFarRadioButton.IsChecked = (focusSettingCapabilities.Min == focusValue && !autoSetting);
                }
            }
        }

        private void UpdateImageCaptureButton(bool isCameraPreviewing)
        {
            ImageCaptureButton.IsEnabled = isCameraPreviewing;
        }

        /// <summary>
        /// Everything is blanked and disabled first, so with no preview the path box is empty and
        /// all recording buttons are off.
        /// </summary>
        private void UpdateRecordingControls(bool isCameraPreviewing, bool isRecording)
        {
            StartRecordButton.IsEnabled = false;
            StopRecordButton.IsEnabled = false;
            SaveRecordingDirectoryButton.IsEnabled = false;
            RecordingPathTextBox.IsEnabled = false;
            RecordingPathTextBox.Text = string.Empty;
            if (isCameraPreviewing)
            {
                StartRecordButton.IsEnabled = !isRecording;
                StopRecordButton.IsEnabled = isRecording;
                SaveRecordingDirectoryButton.IsEnabled = true;
                RecordingPathTextBox.IsEnabled = true;
                // When the folder's Path is null or empty, its Name is shown instead.
                RecordingPathTextBox.Text = string.IsNullOrEmpty(_recordSaveFolder.Path)
                    ? _recordSaveFolder.Name
                    : _recordSaveFolder.Path;
            }
        }

        /// <summary>
        /// All five light controls follow one flag, so the light handlers can treat a null
        /// controller as an unexpected case.
        /// </summary>
        private void UpdateLightControls(bool isLightAvailable)
        {
            LightTurnOnOffButton.IsEnabled = isLightAvailable;
            LightTurnOnForTimeButton.IsEnabled = isLightAvailable;
            LightSetTimeTextBox.IsEnabled = isLightAvailable;
            LightReadTimeButton.IsEnabled = isLightAvailable;
            LightReadTimeTextBox.IsEnabled = isLightAvailable;
        }

        /// <summary>
        /// Each item's Tag holds the Camera object itself, which
        /// ActiveCameraComboBox_SelectionChanged reads back. The active camera is found by
        /// comparing with ==.
        /// </summary>
        private void UpdateActiveCameraComboBox(bool isCameraPreviewing)
        {
            ActiveCameraComboBox.IsEnabled = isCameraPreviewing;
            ActiveCameraComboBox.Items.Clear();
            ActiveCameraComboBox.SelectedItem = null;
            if (isCameraPreviewing)
            {
                var cameraList = _cameraController!.Cameras;
                var activeCamera = _cameraController.ActiveCamera;
                foreach (var camera in cameraList)
                {
                    ComboBoxItem item = new()
                    {
                        Content = camera.Name,
                        Tag = camera
                    };
                    ActiveCameraComboBox.Items.Add(item);
                    if (camera == activeCamera)
                    {
                        ActiveCameraComboBox.SelectedItem = item;
                    }
                }
            }
        }

        private void UpdateResolutionComboBox(bool isCameraPreviewing)
        {
            ResolutionComboBox.IsEnabled = isCameraPreviewing;
            // As with the camera list, selecting the current format here sets the same preview
            // format again and changes nothing.
            ResolutionComboBox.Items.Clear();
            ResolutionComboBox.SelectedItem = null;
            if (isCameraPreviewing)
            {
                var videoDeviceController = _cameraController!.ActiveCamera!.Capture.VideoDeviceController;
                // The current preview format is read once, and the available formats of type
                // VideoEncodingProperties are listed. The entry for which IsSameValue matches the
                // current format is selected.
                var current = videoDeviceController.GetMediaStreamProperties(MediaStreamType.VideoPreview) as VideoEncodingProperties;
                foreach (var properties in videoDeviceController.GetAvailableMediaStreamProperties(MediaStreamType.VideoPreview).OfType<VideoEncodingProperties>())
                {
                    ComboBoxItem item = new()
                    {
                        Content = properties.GetFriendlyName(),
                        Tag = properties
                    };
                    ResolutionComboBox.Items.Add(item);
                    if (current != null && properties.IsSameValue(current))
                    {
                        ResolutionComboBox.SelectedItem = item;
                    }
                }
            }
        }

        private void UpdateBrightnessSlider(bool isCameraPreviewing)
        {
            // Setting the range and value here is no change by the user, so the handler that
            // writes the slider to the device is detached meanwhile.
            BrightnessSlider.ValueChanged -= BrightnessSlider_ValueChanged;
            // The slider is first reset to a disabled 0..0 range, which is what remains when there
            // is no preview or the device reports no brightness value.
            BrightnessSlider.IsEnabled = false;
            BrightnessSlider.Minimum = 0;
            BrightnessSlider.Maximum = 0;
            BrightnessSlider.StepFrequency = 0;
            BrightnessSlider.Value = 0;
            if (isCameraPreviewing)
            {
                var brightnessSetting = _cameraController!.ActiveCamera!.Capture.VideoDeviceController.Brightness;
                var brightnessSettingCapabilities = brightnessSetting.Capabilities;
                // Example: Min -10, Max 10, Step 1 and a current value of 3 give a slider from -10
                // to 10 in steps of 1, positioned at 3.
                if (brightnessSettingCapabilities.Supported && brightnessSetting.TryGetValue(out var brightnessValue))
                {
                    BrightnessSlider.IsEnabled = true;
                    BrightnessSlider.Minimum = brightnessSettingCapabilities.Min;
                    BrightnessSlider.Maximum = brightnessSettingCapabilities.Max;
                    BrightnessSlider.StepFrequency = brightnessSettingCapabilities.Step;
                    BrightnessSlider.Value = brightnessValue;
                }
            }
            // The handler is attached again on both paths, so only later changes made by the user
            // reach the device.
            BrightnessSlider.ValueChanged += BrightnessSlider_ValueChanged;
        }
    }
}
