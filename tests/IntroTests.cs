/*
 * On launch the intro screen is on top, with a six-entry example list whose last entry is the
 * delta-V calculator.
 */
using Android.Widget;
using Mini_CSharp_Pro;
using Xunit;

namespace Tests
{
    public class IntroTests
    {
        [Fact]
        public void LaunchShowsTheIntroWithSixExamples()
        {
            var phone = new Phone();

            Assert.IsType<IntroActivity>(phone.Device.Top);
            var list = phone.View<ListView>(Resource.Id.listCodeRecipes);
            Assert.Equal(6, list.Adapter.Items.Count);
            Assert.Equal("KSP Delta V Calculator", list.GetItemAtPosition(5));
        }
    }
}
