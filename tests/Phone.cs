using System;
using System.IO;
using Android.StandIn;
using Android.Views;
using Mini_CSharp_Pro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The app launched on the device, with a fresh data folder unless a test restarts on an old one.
    /// </summary>
    internal sealed class Phone
    {
        public readonly string DataFolder;
        public readonly StringWriter Output = new StringWriter();
        public readonly Device Device;

        public Phone(string dataFolder = null)
        {
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "device-data-" + Guid.NewGuid());
            Device = new Device(DataFolder, Output);
            Device.Launch(typeof(Resource).Assembly);
        }
        public T View<T>(int id) where T : View
        {
            return Device.Top.FindViewById<T>(id);
        }
    }
}
