using Translation.ViewModels;
using Xamarin.Forms;

namespace Translation.CustomControls
{
    /// <summary>
    /// A ListView that a pinch zooms, one step like the zoom buttons: spread to zoom in, pinch to
    /// zoom out.
    /// </summary>
    public class ZoomListView : ListView
    {
        private readonly FontSizeViewViewModel zoom = new ViewModelLocator().FontSizeViewViewModel;
        private double pinchScale = 1;

        public ZoomListView()
        {
            var pinch = new PinchGestureRecognizer();
            pinch.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinch);
        }

        private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (e.Status == GestureStatus.Started)
                pinchScale = 1;
            else if (e.Status == GestureStatus.Running)
                pinchScale *= e.Scale;
            else if (e.Status == GestureStatus.Completed && pinchScale != 1)
                (pinchScale > 1 ? zoom.ZoomIn : zoom.ZoomOut).Execute(null);
        }
    }
}
