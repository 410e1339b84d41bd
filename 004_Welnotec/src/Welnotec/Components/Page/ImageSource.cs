/*
 * Names where an image comes from: a URL, an image or an image document; the type is marked
 * obsolete.
 */
using System;
using TorveNor;
using TorveNor.Design.Flow.CoreSteps.SubFlow;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Properties.ViewModel;
using TorveNor.Design.Properties.ViewModel.Validation;
using TorveNor.Design.Properties.ViewModel.Validation.Impl;
using TorveNor.Design.ViewModel;
using TorveNor.ServiceLayer.Actions.Persistable;
using TorveNor.Utilities.Data;
using TorveNor.Utilities.Reflection;
namespace Welnotec.Components.Page
{
    /// <summary>
    /// Any code that uses this type is warned to use ImageInfo instead.
    /// </summary>
    [Obsolete("The new ImageInfo object should be used for storing images.")]
    public enum ImageSource
    {
        Url,
        Image,
        ImageDocument
    }
}
