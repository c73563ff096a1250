/*
 * Opens one MediaCapture per requested device panel (front, back and so on) and drives preview,
 * photo and video recording through whichever camera is active. CreateAsync builds the cameras in
 * parallel and binds the first one found to the CaptureElement. StartPreviewAsync then makes a
 * camera active, and the photo and recording methods act only on it. IsRecording and ActiveCamera
 * are shared state that the capture failure and record-limit handlers also reset through
 * StopRecordAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.Devices.Enumeration;
using Windows.Media.Capture;
using Windows.Media.MediaProperties;
using Windows.Storage;
using Windows.UI.Xaml.Controls;
using Panel = Windows.Devices.Enumeration.Panel;
#nullable enable
namespace SolteRix
{
    public sealed class CameraController : IDisposable
    {
        public IEnumerable<Camera> Cameras { get; private set; } = Enumerable.Empty<Camera>();
        public Camera? ActiveCamera { get; private set; }
        public bool IsRecording { get; private set; }
        private CaptureElement? _captureElement;
        private CameraController() { }
        public static async Task<CameraController> CreateAsync(CaptureElement captureElement, IEnumerable<Panel> wantToUseCameraLocations)
        {
            var controller = new CameraController();
            // Distinct matters because InitializeAsync keys a dictionary by panel, and a repeated
            // panel would make Add throw.
            await controller.InitializeAsync(captureElement, wantToUseCameraLocations.Distinct());
            return controller;
        }
        public void Dispose()
        {
            foreach (var camera in Cameras)
            {
                // Only the MediaCapture objects are released; the event subscriptions stay
                // attached.
                camera.Capture.Dispose();
            }
        }
        private async Task InitializeAsync(CaptureElement captureElement, IEnumerable<Panel> wantToUseCameraLocations)
        {
            var cameraMap = new Dictionary<Panel, Task<Camera?>>();
            foreach (var wantToUseLocation in wantToUseCameraLocations)
            {
                cameraMap.Add(wantToUseLocation, Task.Run(() => CreateCamera(wantToUseLocation)));
            }
            // Panels without an enabled device yield null and are dropped. A camera whose
            // initialization throws faults WhenAll, so creation fails as a whole.
            Cameras = (await Task.WhenAll(cameraMap.Values)).Where(c => c != null).ToArray()!;
            _captureElement = captureElement;
            // First throws when no requested panel has a camera. The element shows this camera's
            // source, but ActiveCamera stays null until StartPreviewAsync.
            _captureElement.Source = Cameras.First().Capture;
        }
        private async void MediaCapture_Failed(MediaCapture sender, MediaCaptureFailedEventArgs errorEventArgs)
        {
            try
            {
                await StopRecordAsync();
            }
            catch { }
        }
        private async void Capture_RecordLimitationExceeded(MediaCapture sender)
        {
            try
            {
                await StopRecordAsync();
            }
            catch { }
        }
        private async Task<Camera?> CreateCamera(Panel p)
        {
            var device = await GetCameraDeviceInformationAsync(p);
            if (device == null)
            {
                return null;
            }
            var capture = new MediaCapture();
            try
            {
                await capture.InitializeAsync(new MediaCaptureInitializationSettings
                {
                    VideoDeviceId = device.Id,
                    AudioDeviceId = "",
                    StreamingCaptureMode = StreamingCaptureMode.AudioAndVideo,
                    PhotoCaptureSource = PhotoCaptureSource.VideoPreview,
                    MediaCategory = MediaCategory.Media
                });
            }
            catch
            {
                // Disposes the half-initialized capture before the exception propagates out of
                // CreateCamera.
                capture.Dispose();
                throw;
            }
            capture.Failed += MediaCapture_Failed;
            capture.RecordLimitationExceeded += Capture_RecordLimitationExceeded;
            return new Camera(p, device.Name, capture);
        }
        public async Task StartPreviewAsync(Camera camera)
        {
            if (camera == null)
            {
                throw new ArgumentNullException();
            }
            if (ActiveCamera != null)
            {
                // Starting the already active camera does nothing, so repeated calls are harmless.
                if (ActiveCamera == camera)
                {
                    return;
                }
                await StopPreviewAsync();
                await Task.Delay(1000);
            }
            // The null-forgiving operator relies on CreateAsync, the only way to construct this
            // class, having set the element.
            _captureElement!.Source = camera.Capture;
            await camera.Capture.StartPreviewAsync();
            ActiveCamera = camera;
        }
        public async Task StopPreviewAsync()
        {
            if (ActiveCamera != null)
            {
                // Recording must stop while ActiveCamera is still set, because StopRecordAsync
                // does nothing once ActiveCamera is null.
                await StopRecordAsync();
                await ActiveCamera.Capture.StopPreviewAsync();
                _captureElement!.Source = null;
                ActiveCamera = null;
            }
        }
        private async Task<DeviceInformation?> GetCameraDeviceInformationAsync(Panel panel)
        {
            var devices = await DeviceInformation.FindAllAsync(DeviceClass.VideoCapture);
            // Devices that report no enclosure location are skipped, and null is returned when no
            // enabled device sits on that panel.
            return devices.FirstOrDefault(d => d.EnclosureLocation != null && d.EnclosureLocation.Panel == panel && d.IsEnabled);
        }
        public async Task TakePhotoAsync()
        {
            if (ActiveCamera != null)
            {
                // GenerateUniqueName picks a new name when the file already exists, so earlier
                // photos are kept.
                var file = await KnownFolders.PicturesLibrary.CreateFileAsync("capture_image.jpg", CreationCollisionOption.GenerateUniqueName);
                await ActiveCamera.Capture.CapturePhotoToStorageFileAsync(ImageEncodingProperties.CreateJpeg(), file);
            }
        }
        public async Task StartRecordAsync(IStorageFolder folder)
        {
            // Without an active camera, or while a recording is already running, the call does
            // nothing.
            if (ActiveCamera != null && !IsRecording)
            {
                var file = await folder.CreateFileAsync("capture_movie.mp4", CreationCollisionOption.GenerateUniqueName);
                await ActiveCamera.Capture.StartRecordToStorageFileAsync(MediaEncodingProfile.CreateMp4(VideoEncodingQuality.Auto), file);
                // The flag is set only after recording starts, so a failed start leaves it false.
                IsRecording = true;
            }
        }
        public async Task StopRecordAsync()
        {
            if (ActiveCamera != null && IsRecording)
            {
                // The flag is cleared before the await, so a second concurrent call, for example
                // from a failure handler, sees false and returns.
                IsRecording = false;
                await ActiveCamera.Capture.StopRecordAsync();
            }
        }
    }
}
