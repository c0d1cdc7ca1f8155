/*
 * Shows one workout history entry as a map image with a row of companion dog avatars, driven by
 * the OtherBindingContext property rather than the normal binding context. When that property
 * changes, processBinding remembers the item, then either loads saved map image files or starts a
 * background capture through the live HistoryMapPage, and finally lays out the dogs. After a
 * capture, the new paths are stored on the item and saved through the workout service. The
 * remembered item has RemoveEvent called when the binding context changes and when the cell is
 * finalized. Share and tap gestures are forwarded to commands on the bound item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

using Xamarin.Forms;
using zalletro.Pages;
using zalletro.Models;
using Xamarin.Forms.GoogleMaps;
using zalletro.Services;

using Microsoft.AppCenter.Crashes;

using Rg.Plugins.Popup.Extensions;
using System.IO;

namespace zalletro.Controls
{
    public partial class HistoryMapViewCell
    {
        /// <summary>
        /// One-way bindable property with a null default; each change reaches OnPropertyChanged and
        /// is the only thing that starts processBinding.
        /// </summary>
        public static readonly BindableProperty OtherBindingContextProperty =
    BindableProperty.Create("OtherBindingContext", typeof(object), typeof(HistoryMapViewCell), null, BindingMode.OneWay);

        public object OtherBindingContext
        {
            set { SetValue(OtherBindingContextProperty, value); }
            get { return GetValue(OtherBindingContextProperty); }
        }

        /// <summary>
        /// Resolved once in the constructor and used only to save map paths after a capture.
        /// </summary>
        private readonly IWorkoutService _workoutService;
        public HistoryMapViewCell()
        {
            _workoutService = DependencyService.Get<IWorkoutService>();
            InitializeComponent();
            // Subscribed after InitializeComponent, so every later binding context change calls
            // RemoveEvent on the last item processed.
            BindingContextChanged += HistoryMapViewCell_BindingContextChanged;
        }
        /// <summary>
        /// The finalizer makes the same RemoveEvent call on the remembered item.
        /// </summary>
        ~HistoryMapViewCell()
        {
            RemoveEvent();
        }

        /// <summary>
        /// Set by processBinding to the last non-null WorkoutHistoryCell, so the cell can call
        /// RemoveEvent on it later.
        /// </summary>
        public object OldBindingContext { get; set; }

        private void HistoryMapViewCell_BindingContextChanged(object sender, EventArgs e)
        {
            RemoveEvent();
        }
        private void RemoveEvent()
        {
            // Null or any other type is ignored.
            if (OldBindingContext is WorkoutHistoryCell)
            {
                (OldBindingContext as WorkoutHistoryCell).RemoveEvent();
            }
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // The property name comes from the bindable property system. A value that is not a
            // WorkoutHistoryCell becomes null here, and processBinding then does nothing.
            if (propertyName == OtherBindingContextProperty.PropertyName)
            {
                processBinding((OtherBindingContext as WorkoutHistoryCell));
            }
        }
        protected void processBinding(WorkoutHistoryCell data)
        {
            if (data != null)
            {
                OldBindingContext = data;
                data.RemoveEvent();

                // The saved image is reused only when both the full map file and the thumbnail
                // file are present. If either is missing, a fresh capture is made, although only
                // the full image is shown.
                if (data?.MapImagePath != null && FileStore.Exists(data.MapImagePath) &&
                    data?.MapThumbnailImagePath != null && FileStore.Exists(data.MapThumbnailImagePath))
                {
                    ImageMap.Source = ImageSource.FromFile(FileStore.GetAbsolutePath(data.MapImagePath));
                    data.HasMapImage = true;
                }
                else
                {
                    data.HasMapImage = false;
                    // The capture runs in the background, so HasMapImage stays false until its
                    // callback confirms a file.
                    CaptureImage(data);
                }
                // Avatars are drawn right away, whether the map came from a file or is still being
                // captured.
                DrawDogs(data);
            }
        }

        protected void CaptureImage(WorkoutHistoryCell data)
        {
            Task.Run(async () =>
            {
                // A walk with no map points gets no capture and keeps HasMapImage false.
                if (data.MapPointsCount > 0)
                {
                    HistoryMapPage page = null;
                    // Instance is a weak reference. If the page is no longer alive, no capture
                    // happens and the item stays marked as having no image.
                    if (HistoryMapPage.Instance.TryGetTarget(out page))
                    {
                        data.HasMapImage = false;
                        // The callback receives the new map path and thumbnail path, saves both
                        // under the workout's ID, and marks the item only if the map file now
                        // exists.
                        await page.ProcessWorkoutHistoryCell(data, (path, thumbnailFilePath) =>
                        {
                            data.MapImagePath = path;
                            _workoutService.SaveMapPath(data.WorkoutHistoryID, path, thumbnailFilePath);
                            if (data.MapImagePath != null && FileStore.Exists(data.MapImagePath))
                            {
                                // The cell may have been rebound to another walk while capturing.
                                if (ReferenceEquals(OtherBindingContext, data))
                                    ImageMap.Source = ImageSource.FromFile(FileStore.GetAbsolutePath(data.MapImagePath));
                                data.HasMapImage = true;
                            }
                        });
                    }
                    else
                    {
                        data.HasMapImage = false;
                    }
                }
                else
                {
                    data.HasMapImage = false;
                }
            });
        }

        protected void DrawDogs(WorkoutHistoryCell data)
        {
            if (data != null)
            {
                // Clearing first stops avatars from piling up when the cell is reused for another
                // item.
                dogsAbsoluteLayout.Children.Clear();
                if (data.Companions.Count > 0)
                {
                    // The companions are split into two equal halves, plus one centred dog when
                    // the count is odd. With 5 dogs, rightCount is 2, rightCompanion is [0,1],
                    // leftCompanion is GetRange(3,2) = [3,4], and dog 2 is centred. With 4 dogs,
                    // leftCompanion is GetRange(2,2) = [2,3] and no dog is centred.
                    int rightCount = (int)(data.Companions.Count / 2);
                    bool hasLast = data.Companions.Count % 2 == 0;
                    List<SelectableDog> rightCompanion = new List<SelectableDog>();
                    List<SelectableDog> leftCompanion = new List<SelectableDog>();
                    // With a single dog, both lists stay empty and only the centred dog is drawn.
                    if (data.Companions.Count >= 2)
                    {
                        rightCompanion = data.Companions.GetRange(0, rightCount).ToList();
                        leftCompanion = data.Companions.GetRange((hasLast ? 0 : 1) + rightCount, rightCount).ToList();
                    }
                    SelectableDog lastCompanion = hasLast ? null : data.Companions[rightCount];
                    // Proportional horizontal step between avatars. With 5 dogs it is 0.25, giving
                    // X = 0 and 0.25 for the first half and X = 1 and 0.75 for the mirrored half.
                    // With one dog it divides by zero, giving infinity, but the loop never runs.
                    var left = .5 / rightCount;

                    for (var i = 0; i < rightCompanion.Count; i++)
                    {
                        SelectableDog right = rightCompanion[i];
                        SelectableDog companion1 = leftCompanion[i];
                        //right 
                        {
                            Image9path ContentImage = new Image9path
                            {
                                WidthRequest = 46,
                                HeightRequest = 46,
                                HorizontalOptions = LayoutOptions.Center,
                                VerticalOptions = LayoutOptions.Start,
                                Aspect = Aspect.Fill,

                                Source = ImageSource.FromFile("default_dog.png"),

                                BorderWidth = 4,
                                IsRoundedImage = true,
                                BindingContext = right
                            };
                            // The border colour follows the dog's BackgroundColor2. The picture
                            // binding is added only when the dog has a PictureImageSource, so
                            // otherwise default_dog.png stays.
                            ContentImage.SetBinding(Image9path.BorderColorProperty, "BackgroundColor2");
                            if(right.PictureImageSource!=null) ContentImage.SetBinding(Image.SourceProperty, "PictureImageSource");
                            // With PositionProportional, X and Y are fractions of the layout while
                            // the 47 by 47 size stays absolute. This half starts at the left edge.
                            AbsoluteLayout.SetLayoutBounds(ContentImage, new Rectangle((left * i), .5, 47, 47));
                            AbsoluteLayout.SetLayoutFlags(ContentImage, AbsoluteLayoutFlags.PositionProportional);
                            dogsAbsoluteLayout.Children.Add(ContentImage);
                        }

                        //left
                        {
                            Image9path ContentImage = new Image9path
                            {
                                WidthRequest = 46,
                                HeightRequest = 46,
                                HorizontalOptions = LayoutOptions.Center,
                                VerticalOptions = LayoutOptions.Start,
                                Aspect = Aspect.Fill,

                                Source = ImageSource.FromFile("default_dog.png"),

                                BorderWidth = 4,
                                IsRoundedImage = true,
                                BindingContext = companion1
                            };
                            ContentImage.SetBinding(Image9path.BorderColorProperty, "BackgroundColor2");
                            if (companion1.PictureImageSource != null) ContentImage.SetBinding(Image.SourceProperty, "PictureImageSource");
                            AbsoluteLayout.SetLayoutBounds(ContentImage,
                                new Rectangle((double)(1 - (left * (i))), .5, 47, 47));
                            AbsoluteLayout.SetLayoutFlags(ContentImage, AbsoluteLayoutFlags.PositionProportional);
                            dogsAbsoluteLayout.Children.Add(ContentImage);
                        }
                    }

                    if (lastCompanion != null) {
                        Image9path ContentImage = new Image9path
                        {
                            WidthRequest = 46,
                            HeightRequest = 46,
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Start,
                            Aspect = Aspect.Fill,

                            Source = ImageSource.FromFile("default_dog.png"),

                            BorderWidth = 4,
                            IsRoundedImage = true,
                            BindingContext = lastCompanion
                        };
                        ContentImage.SetBinding(Image9path.BorderColorProperty, "BackgroundColor2");
                        if (lastCompanion.PictureImageSource != null) ContentImage.SetBinding(Image.SourceProperty, "PictureImageSource");
                        // The odd one out sits in the middle of the row.
                        AbsoluteLayout.SetLayoutBounds(ContentImage, new Rectangle((.5), .5, 47, 47));
                        AbsoluteLayout.SetLayoutFlags(ContentImage, AbsoluteLayoutFlags.PositionProportional);
                        dogsAbsoluteLayout.Children.Add(ContentImage);
                    }
                }
            }
            
        }

        /// <summary>
        /// These lifecycle overrides only defer to the base class. The cell's own work is triggered
        /// from OnPropertyChanged.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        /// <summary>
        /// Records where the tapped element sits on screen on the bound item before running its
        /// ShareCommand, so the share action can use that position.
        /// </summary>
        void OnShare(object sender, EventArgs e)
        {
            if(sender is VisualElement)
            {
                (double X, double Y) = GetScreenCoordinates(sender as VisualElement);            
                if ((OtherBindingContext as WorkoutHistoryCell) is WorkoutHistoryCell w)
                {
                    w.SharePossitionX = X;
                    w.SharePossitionY = Y;
                    w.ShareCommand.Execute(null);
                }
            }
        }

        /// <summary>
        /// Adds the view's own X and Y to the X plus TranslationX, and Y plus TranslationY, of each
        /// VisualElement ancestor, stopping at the first parent that is not one. For example, a
        /// view at X 10 inside a parent at X 20 with TranslationX 5 gives 35. The view's own
        /// translation is not added.
        /// </summary>
        public (double X, double Y) GetScreenCoordinates(VisualElement view)
        {
            var absoluteX = view.X;
            var absoluteY = view.Y;

            if (view.Parent is VisualElement)
            {
                var parentView = (VisualElement)view.Parent;
                while (parentView != null)
                {
                    absoluteX += parentView.X + parentView.TranslationX;
                    absoluteY += parentView.Y + parentView.TranslationY;

                    if (parentView.Parent is VisualElement)
                    {
                        parentView = (VisualElement)parentView.Parent;
                    }
                    else
                    {
                        parentView = null;
                    }
                }
            }

            return (absoluteX, absoluteY);
        }

        private void Handle_Tapped(object sender, EventArgs e)
        {
            // A tap only runs ShowMapCommand when the bound value is a WorkoutHistoryCell;
            // otherwise nothing happens.
            if ((OtherBindingContext as WorkoutHistoryCell) is WorkoutHistoryCell w)
            {
                w.ShowMapCommand.Execute(null);
            }
        }
    }
}
