using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Decisions.Web.MVC.Host.Controllers;
using TorveNor.ServiceLayer.Services.Theme;
using TorveNor.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebMvcHost.Tests
{
    public class ThemeTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "webmvchost-" + Guid.NewGuid().ToString("N"));

        public ThemeTests()
        {
            PlatformStore.DataFolder = folder;
            PlatformStore.Table<ThemeDocument>("themedocuments").Add(new ThemeDocument { Id = "logo", Data = new byte[] { 0x89, 0x50, 0x4E, 0x47 } });
        }

        public void Dispose()
        {
            HttpContext.Current = null;
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        private static T Controller<T>(T controller) where T : Controller
        {
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/decisions/h/Theme/Css", ""), new HttpResponse(new StringWriter()));
            HttpContext.Current = context;
            controller.ControllerContext = new ControllerContext(new HttpContextWrapper(context), new RouteData(), controller);
            return controller;
        }

        [Fact]
        public void ImageAnswersTheStoredThemeImage()
        {
            ThemeController controller = Controller(new ThemeController());

            var image = Assert.IsType<FileContentResult>(controller.Image("logo"));
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, image.FileContents);
            Assert.Equal("image/png", image.ContentType);

            Assert.IsType<HttpNotFoundResult>(controller.Image("missing"));
        }
    }
}
