/*
 * Flags holding one bit per horizontal or vertical placement, so they combine: Left | Top is 0x9.
 */
using System;
using System.Web;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
    [Flags]
    public enum SilverFormComponentPosition
    {
        None = 0x0,

        Left = 0x1,
        Center = 0x2,
        Right = 0x4,

        Top = 0x8,
        Middle = 0x10,
        Bottom = 0x20,
    }
}
