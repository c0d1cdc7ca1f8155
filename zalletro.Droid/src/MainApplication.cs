/*
 * Android application class whose startup runs a one-time cleanup. If a flag is missing from a
 * private preferences file, it deletes four files from the app's internal files directory and then
 * records the flag so later launches skip the work. Any exception is swallowed, so a failure here
 * never stops startup.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;

namespace zalletro.Droid
{
    //You can specify additional application information in this attribute
    [Application(Label = "MelveTia", UsesCleartextTraffic = true)]
    public class MainApplication : Application
    {
        /// <summary>
        /// Constructor taking a JNI handle, which Xamarin.Android needs when the runtime creates
        /// this object from the Java side.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership transfer)
          : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            try
            {
                var oPreferences = this.GetSharedPreferences("google_bug_154855417",
                                           Android.Content.FileCreationMode.Private);

                if (!oPreferences.Contains("fixed"))
                {
                    var oWrongDataLocation = new Java.IO.File(this.FilesDir, "ZoomTables.data");

                    var oCachedClientParameter = new Java.IO.File(this.FilesDir, "SavedClientParameters.data.cs");

                    var oServerControlledParameterFile =
                        new Java.IO.File(this.FilesDir, "DATA_ServerControlledParametersManager.data." +
                                                        this.BaseContext.PackageName);

                    var oServerControlledParameterFile2 =
                        new Java.IO.File(this.FilesDir, "DATA_ServerControlledParametersManager.data.v1." +
                                                        this.BaseContext.PackageName);

                    // Deleting a file that does not exist just returns false, so missing files do
                    // not stop the cleanup.
                    oWrongDataLocation.Delete();
                    oCachedClientParameter.Delete();
                    oServerControlledParameterFile.Delete();
                    oServerControlledParameterFile2.Delete();
                    // The flag is written only after all four deletions. If an exception occurs
                    // before this line, the cleanup runs again on the next launch.
                    oPreferences.Edit().PutBoolean("fixed", true).Apply();
                }
            }
            catch (Exception)
            {
                // Do Nothing
            }
        }
    }
}
