/*
 * Builds the view data for rendering one silverpart as HTML. It resolves the part's display flags
 * and margins, then turns them into CSS strings for the outer element, the section and the header.
 * The constructor first gets portal setup info from the shared RulesData dictionary under
 * "PortalSetup". If that key is missing or holds null, it asks the portal settings service for the
 * current user instead. InitializeModel then resolves each flag: a value set on the part wins, and
 * a null value takes the portal default for the part's type. SetStyling must run after that,
 * because it reads those flags and margins.
 */
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.Portal;
using Decisions.Silverlight.UI.Controls;
using System.Globalization;
using System.Linq;
using Decisions.Web.Mvc.Host.Helpers;
using Decisions.Silverlight.UI.Forms;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
    public class SilverpartModel
    {
        /// <summary>
        /// Starts as the plain part type and is replaced by the part's own type when a part is
        /// supplied.
        /// </summary>
        public SilverPartType SilverPartType = SilverPartType.SilverPart;
        /// <summary>
        /// Portal-wide defaults, one set per part type. They fill any flag the part leaves null and
        /// supply all four margins.
        /// </summary>
        private UserPortalSetupInfo portalSettings;
        /// <summary>
        /// Left unset when the constructor receives null. GetTitle reads its FolderId only when the
        /// part uses a custom title.
        /// </summary>
        private SilverlightComponentModel Model;
        private SilverPart SilverPart;
        public bool HasDarkTheme;
        public bool ActionsAsIcons;
        public bool ShowShadow;
        public bool HideTitleBar;
        public bool ActionsOnTitlebar;
        public bool HasSmallTitlebar;
        public bool HideActionMenu;
        public bool IsClosable;
        public bool IsCollapsable;
        public bool IsCollapsed;
        public bool IsBorderVisible;
        public bool IsTransparent;
        private bool useCustomTitle;
        /// <summary>
        /// Outer element CSS. It starts with rounded corners, and SetStyling appends the margin
        /// shorthand and optional min/max size rules.
        /// </summary>
        public string style = "border-radius:6px;";
        /// <summary>
        /// Body CSS. It may start with the form height rule, and SetStyling then adds either the
        /// transparent background or the themed one.
        /// </summary>
        public string sectionStyle = string.Empty;
        /// <summary>
        /// Title bar CSS, built entirely by SetStyling from HideTitleBar and HasSmallTitlebar.
        /// </summary>
        public string headerStyle = string.Empty;
        public string childStyle = string.Empty;
        public string Title;
        /// <summary>
        /// Flags for the form edges this part touches. A flagged side gets the outer ("at border")
        /// margin and an unflagged side gets the inner one. The default of all four is always
        /// replaced by the constructor argument.
        /// </summary>
        private SilverFormComponentPosition Position = SilverFormComponentPosition.Left | SilverFormComponentPosition.Right | SilverFormComponentPosition.Top | SilverFormComponentPosition.Bottom;
        /// <summary>
        /// The four margins are filled only through GetMargins. They stay 0 when there is no part
        /// or no portal settings.
        /// </summary>
        public int VerticalInnerMargin;
        public int VerticalOuterMargin;
        public int HorizontalOuterMargin;
        public int HorizontalInnerMargin;
        /// <summary>
        /// Copied from the part in InitializeModel, then reduced by every positive margin in
        /// SetStyling, so it ends up as the space left inside the margins.
        /// </summary>
        public double RequestedHeight;
        public double RequestedWidth;

        /// <summary>
        /// A null model is allowed and only matters for custom titles. When isForm is true, the
        /// section is stretched to the full height of its container.
        /// </summary>
        public SilverpartModel(SilverlightComponentModel model, Decisions.Silverlight.UI.Controls.SilverPart silverPart, SilverFormComponentPosition position, bool isForm = false)
        {
            if (model != null)
            {
                Model = model;
            }
            Position = position;
            SilverPart = silverPart;
            // The RulesData cache is checked first, so the settings service is called only when
            // the cache has no usable entry.
            if (Helpers.Helpers.RulesData.ContainsKey("PortalSetup"))
            {
                portalSettings = Helpers.Helpers.RulesData["PortalSetup"];
            }
            if (portalSettings == null)
            {
                var clientFolder = new PortalSettingsServiceClient();
                portalSettings = clientFolder.GetPortalSetupInfo(Security.UserContextHolder.GetCurrentUserContext());
            }
            // This is appended before SetStyling runs, so "height:100%;" comes first in
            // sectionStyle, ahead of the background rule.
            if (isForm)
            {
                sectionStyle += "height:100%;";
            }
            // Order matters: SetStyling reads HideTitleBar, IsTransparent, the margins and the
            // requested sizes that InitializeModel sets.
            InitializeModel();
            SetStyling();
        }

        /// <summary>
        /// With no part, nothing changes and every flag keeps its field default. With a part but no
        /// portal settings, only the type, title and requested size are copied, the flags stay
        /// false and the margins stay 0.
        /// </summary>
        private void InitializeModel()
        {
            if (this.SilverPart != null)
            {
                this.SilverPartType = this.SilverPart.SilverPartType;
                this.Title = this.SilverPart.Title;
                this.RequestedWidth = SilverPart.RequestedWidth;
                this.RequestedHeight = SilverPart.RequestedHeight;
                // Without portal settings there are no defaults to fall back on, so flag
                // resolution and the margin lookup are skipped entirely.
                if (this.portalSettings == null)
                {
                    return;
                }
                // Each flag below follows the same rule: a non-null value on the part is used as
                // is, and null selects the portal setting for the part's type. A type outside the
                // four listed leaves the flag false.
                if (SilverPart.HasDarkTheme == null)
                {
                    if (this.SilverPart.SilverPartType == SilverPartType.SilverPart)
                    {
                        HasDarkTheme = this.portalSettings.Settings.SilverPartBaseHasDarkTheme;
                    }
                    else if (this.SilverPart.SilverPartType == SilverPartType.SilverPartContainer)
                    {
                        HasDarkTheme = this.portalSettings.Settings.SilverPartContainerHasDarkTheme;
                    }
                    else if(this.SilverPart.SilverPartType == SilverPartType.SilverPartChild)
                    {
                        HasDarkTheme = this.portalSettings.Settings.SilverPartChildHasDarkTheme;
                    }
                    else if(this.SilverPart.SilverPartType == SilverPartType.SilverPartChromeless)
                    {
                        HasDarkTheme = this.portalSettings.Settings.SilverPartChromelessHasDarkTheme;
                    }
                    
                } else
                {
                    HasDarkTheme = this.SilverPart.HasDarkTheme.Value;
                }
                // Same fallback rule as the theme: the part's own value, or else the per-type
                // portal default.
                if (SilverPart.HideActionMenu == null)
                {
                    if (SilverPart.SilverPartType == SilverPartType.SilverPart)
                    {
                        HideActionMenu = this.portalSettings.Settings.SilverPartBaseHideActionMenu;
                    }
                    else if (SilverPart.SilverPartType == SilverPartType.SilverPartContainer)
                    {
                        HideActionMenu = this.portalSettings.Settings.SilverPartContainerHideActionMenu;
                    }
                    else if(SilverPart.SilverPartType == SilverPartType.SilverPartChild)
                    {
                        HideActionMenu = this.portalSettings.Settings.SilverPartChildHideActionMenu;
                    }
                    else if(SilverPart.SilverPartType == SilverPartType.SilverPartChromeless)
                    {
                        HideActionMenu = this.portalSettings.Settings.SilverPartChromelessHideActionMenu;
                    }
                    
                } else
                {
                    HideActionMenu = this.SilverPart.HideActionMenu.Value;
                }
                if(SilverPart.ActionsAsIcons == null)
                {
                    if (SilverPart.SilverPartType == SilverPartType.SilverPart)
                    {
                        ActionsAsIcons = portalSettings.Settings.SilverPartBaseShowActionsAsIcons;
                    }
                    else if (SilverPart.SilverPartType == SilverPartType.SilverPartContainer)
                    {
                        ActionsAsIcons = portalSettings.Settings.SilverPartContainerShowActionsAsIcons;
                    }
                    else if(SilverPart.SilverPartType == SilverPartType.SilverPartChild)
                    {
                        ActionsAsIcons = portalSettings.Settings.SilverPartChildShowActionsAsIcons;
                    }
                    else if(SilverPart.SilverPartType == SilverPartType.SilverPartChromeless)
                    {
                        ActionsAsIcons = portalSettings.Settings.SilverPartChromelessShowActionsAsIcons;
                    }
                    
                } else
                {
                    ActionsAsIcons = SilverPart.ActionsAsIcons.Value;
                }
                // Resolved before the title because the title lookup below depends on it.
                if(SilverPart.HideTitleBar == null)
                {
                    if (SilverPart.SilverPartType == SilverPartType.SilverPart)
                    {
                        HideTitleBar = portalSettings.Settings.SilverPartBaseHideHeader;
                    }
                    else if (SilverPart.SilverPartType == SilverPartType.SilverPartContainer)
                    {
                        HideTitleBar = portalSettings.Settings.SilverPartContainerHideHeader;
                    }
                    else if(SilverPart.SilverPartType == SilverPartType.SilverPartChild)
                    {
                        HideTitleBar = portalSettings.Settings.SilverPartChildHideHeader;
                    }
                    else if(SilverPart.SilverPartType == SilverPartType.SilverPartChromeless)
                    {
                        HideTitleBar = portalSettings.Settings.SilverPartChromelessHideHeader;
                    }
                    
                } else
                {
                    HideTitleBar = SilverPart.HideTitleBar.Value;
                }
                // The custom-title service call is made only when the title bar will be shown.
                // When it is hidden, Title keeps the part's plain title.
                if (!HideTitleBar)
                {
                    Title = GetTitle();
                }
                // The part property is named HasSmallTitleBar, and the model field is
                // HasSmallTitlebar.
                if (SilverPart.HasSmallTitleBar == null)
                {
                    if (SilverPart.SilverPartType == SilverPartType.SilverPart)
                    {
                        HasSmallTitlebar = portalSettings.Settings.SilverPartBaseSmallTitle;
                    }
                    else if (SilverPart.SilverPartType == SilverPartType.SilverPartContainer)
                    {
                        HasSmallTitlebar = portalSettings.Settings.SilverPartContainerSmallTitle;
                    }
                    else if(SilverPart.SilverPartType == SilverPartType.SilverPartChild)
                    {
                        HasSmallTitlebar = portalSettings.Settings.SilverPartChildSmallTitle;
                    }
                    else if(SilverPart.SilverPartType == SilverPartType.SilverPartChromeless)
                    {
                        HasSmallTitlebar = portalSettings.Settings.SilverPartChromelessSmallTitle;
                    }
                    
                } else
                {
                    this.HasSmallTitlebar = this.SilverPart.HasSmallTitleBar.Value;
                }
                // Decides whether actions sit on the header; resolved by the same per-type
                // fallback.
                if (SilverPart.ActionsOnTitlebar == null)
                {
                    if (SilverPart.SilverPartType == SilverPartType.SilverPart)
                    {
                        ActionsOnTitlebar = portalSettings.Settings.SilverPartBaseShowActionsOnHeader;
                    }
                    else if (SilverPart.SilverPartType == SilverPartType.SilverPartContainer)
                    {
                        ActionsOnTitlebar = portalSettings.Settings.SilverPartContainerShowActionsOnHeader;
                    }
                    else if(SilverPart.SilverPartType == SilverPartType.SilverPartChild)
                    {
                        ActionsOnTitlebar = portalSettings.Settings.SilverPartChildShowActionsOnHeader;
                    }
                    else if(SilverPart.SilverPartType == SilverPartType.SilverPartChromeless)
                    {
                        ActionsOnTitlebar = portalSettings.Settings.SilverPartChromelessShowActionsOnHeader;
                    }
                    
                } else
                {
                    ActionsOnTitlebar = SilverPart.ActionsOnTitlebar.Value;
                }
                // The part properties here use the IsSilverPart prefix, but the fallback rule is
                // unchanged.
                if (SilverPart.IsSilverPartClosable == null)
                {
                    if (SilverPart.SilverPartType == SilverPartType.SilverPart)
                    {
                        IsClosable = portalSettings.Settings.SilverPartBaseIsClosable;
                    }
                    else if (SilverPart.SilverPartType == SilverPartType.SilverPartContainer)
                    {
                        this.IsClosable = this.portalSettings.Settings.SilverPartContainerIsClosable;
                    }
                    else if(SilverPart.SilverPartType == SilverPartType.SilverPartChild)
                    {
                        this.IsClosable = this.portalSettings.Settings.SilverPartChildIsClosable;
                    }
                    else if(SilverPart.SilverPartType == SilverPartType.SilverPartChromeless)
                    {
                        IsClosable = portalSettings.Settings.SilverPartChromelessIsClosable;
                    }
                    
                } else
                {
                   IsClosable = SilverPart.IsSilverPartClosable.Value;
                }
                if (SilverPart.IsSilverPartCollapsable == null)
                {
                    if (SilverPart.SilverPartType == SilverPartType.SilverPart)
                    {
                       IsCollapsable = portalSettings.Settings.SilverPartBaseIsCollapsable;
                    }
                    else if (SilverPart.SilverPartType == SilverPartType.SilverPartContainer)
                    {
                       IsCollapsable = portalSettings.Settings.SilverPartContainerIsCollapsable;
                    }
                    else if(SilverPart.SilverPartType == SilverPartType.SilverPartChild)
                    {
                       IsCollapsable = portalSettings.Settings.SilverPartChildIsCollapsable;
                    }
                    else if(SilverPart.SilverPartType == SilverPartType.SilverPartChromeless)
                    {
                       IsCollapsable = portalSettings.Settings.SilverPartChromelessIsCollapsable;
                    }
                   
                } else 
                {
                   IsCollapsable = SilverPart.IsSilverPartCollapsable.Value;
                }
                // Collapsed state has no portal default and is always taken straight from the
                // part.
                this.IsCollapsed = this.SilverPart.IsCollapsed;
                // Transparency decides in SetStyling whether the themed background is added at
                // all.
                if (this.SilverPart.IsTransparent == null)
                {
                    if (this.SilverPart.SilverPartType == SilverPartType.SilverPart)
                    {
                        this.IsTransparent = this.portalSettings.Settings.SilverPartBaseIsTransparent;
                    }
                    else if (this.SilverPart.SilverPartType == SilverPartType.SilverPartContainer)
                    {
                        this.IsTransparent = this.portalSettings.Settings.SilverPartContainerIsTransparent;
                    }
                    else if(this.SilverPart.SilverPartType == SilverPartType.SilverPartChild)
                    {
                        this.IsTransparent = this.portalSettings.Settings.SilverPartChildIsTransparent;
                    }
                    else if(this.SilverPart.SilverPartType == SilverPartType.SilverPartChromeless)
                    {
                        this.IsTransparent = this.portalSettings.Settings.SilverPartChromelessIsTransparent;
                    }
                    
                } else 
                {
                    this.IsTransparent = this.SilverPart.IsTransparent.Value;
                }
                // The fields are passed by reference as out arguments, so GetMargins writes the
                // model's margins directly.
                GetMargins(this.SilverPart,this.portalSettings, out this.VerticalInnerMargin, out this.VerticalOuterMargin, out this.HorizontalOuterMargin, out this.HorizontalInnerMargin);

                
           
            }
        }

        /// <summary>
        /// Zeroes all four outputs first, so any path that finds no settings, no part or an unknown
        /// type yields 0 margins. When no settings are passed, it fetches them from the portal
        /// settings service for the current user. "AtBorder" settings become the outer margins and
        /// "Inside" settings become the inner ones, chosen by the part's type.
        /// </summary>
        public static void GetMargins(SilverPart silverPart, UserPortalSetupInfo portalSetting, out int verticalInnerMargin, out int verticalOuterMargin, out int horizontalOuterMargin, out int horizontalInnerMargin)
        {
            horizontalOuterMargin = horizontalInnerMargin = verticalInnerMargin = verticalOuterMargin = 0;
            if (portalSetting == null)
            {
                PortalSettingsServiceClient clientFolder = new PortalSettingsServiceClient();
                portalSetting = clientFolder.GetPortalSetupInfo(Security.UserContextHolder.GetCurrentUserContext());
            }
            // A failed or empty settings lookup leaves the zeros in place instead of reading
            // Settings.
            if (silverPart != null && portalSetting != null)
            {
                if (silverPart.SilverPartType == SilverPartType.SilverPart)
                {
                    verticalOuterMargin = portalSetting.Settings.SilverPartBaseVerticalMarginAtBorder;
                    horizontalOuterMargin = portalSetting.Settings.SilverPartBaseHorizontalMarginAtBorder;
                    verticalInnerMargin = portalSetting.Settings.SilverPartBaseVerticalMarginInside;
                    horizontalInnerMargin = portalSetting.Settings.SilverPartBaseHorizontalMarginInside;
                }
                else if (silverPart.SilverPartType == SilverPartType.SilverPartContainer)
                {
                    verticalOuterMargin = portalSetting.Settings.SilverPartContainerVerticalMarginAtBorder;
                    horizontalOuterMargin = portalSetting.Settings.SilverPartContainerHorizontalMarginAtBorder;
                    verticalInnerMargin = portalSetting.Settings.SilverPartContainerVerticalMarginInside;
                    horizontalInnerMargin = portalSetting.Settings.SilverPartContainerHorizontalMarginInside;
                }
                else if(silverPart.SilverPartType == SilverPartType.SilverPartChild)
                {
                    verticalOuterMargin = portalSetting.Settings.SilverPartChildVerticalMarginAtBorder;
                    horizontalOuterMargin = portalSetting.Settings.SilverPartChildHorizontalMarginAtBorder;
                    verticalInnerMargin = portalSetting.Settings.SilverPartChildVerticalMarginInside;
                    horizontalInnerMargin = portalSetting.Settings.SilverPartChildHorizontalMarginInside;
                }
                else if (silverPart.SilverPartType == SilverPartType.SilverPartChromeless)
                {
                    verticalOuterMargin = portalSetting.Settings.SilverPartChromelessVerticalMarginAtBorder;
                    horizontalOuterMargin = portalSetting.Settings.SilverPartChromelessHorizontalMarginAtBorder;
                    verticalInnerMargin = portalSetting.Settings.SilverPartChromelessVerticalMarginInside;
                    horizontalInnerMargin = portalSetting.Settings.SilverPartChromelessHorizontalMarginInside;
                }
            }

        }
        
        /// <summary>
        /// Turns the resolved flags into CSS. It builds the header height, then the section
        /// background, then the margins (while shrinking the requested size), then optional min/max
        /// size rules. Each rule is appended, so it builds on any earlier content.
        /// </summary>
        private void SetStyling()
        {
            // A hidden title bar is collapsed to zero height, line height and font size as well as
            // display:none. A visible one is 19px tall when small and 25px otherwise.
            if (HideTitleBar)
            {
                headerStyle += "height:0px;line-height: 0px;font-size: 0px;display:none;";
            }
            else
            {
                if (HasSmallTitlebar)
                {
                    headerStyle += "height:19px;max-height:30px;";
                }
                else
                {
                    headerStyle += "height:25px;max-height:40px;";
                }
            }
            if (IsTransparent)
            {
                sectionStyle += "background:transparent;";
            }
            else
            {
                // Container and chromeless parts share the container background theme key, and
                // every other type uses the normal one.
                if (SilverPart.SilverPartType == SilverPartType.SilverPartContainer || SilverPart.SilverPartType == SilverPartType.SilverPartChromeless)
                {
                    sectionStyle += Decisions.Web.Mvc.Host.Helpers.Helpers.GetStyleForThemeKey("Designer.Silverpart.Container.DefaultBack");
                }
                else
                {
                    sectionStyle += Decisions.Web.Mvc.Host.Helpers.Helpers.GetStyleForThemeKey("Designer.Silverpart.Normal.DefaultBack");
                }
            }
            // Example: Position = Top|Left, vertical outer 10, vertical inner 4, horizontal outer
            // 8 and horizontal inner 2 give top 10, bottom 4, left 8 and right 2.
            Margin margin = new Margin();
            margin.Top = (Position & SilverFormComponentPosition.Top) == SilverFormComponentPosition.Top ? VerticalOuterMargin : VerticalInnerMargin;
            margin.Bottom = (Position & SilverFormComponentPosition.Bottom) == SilverFormComponentPosition.Bottom ? VerticalOuterMargin : VerticalInnerMargin;
            margin.Left = (Position & SilverFormComponentPosition.Left) == SilverFormComponentPosition.Left ? HorizontalOuterMargin : HorizontalInnerMargin;
            margin.Right = (Position & SilverFormComponentPosition.Right) == SilverFormComponentPosition.Right ? HorizontalOuterMargin : HorizontalInnerMargin;
            // Only positive margins are subtracted. Continuing the example, the height drops by
            // 10+4=14 and the width by 8+2=10, and zero or negative margins leave the size
            // untouched.
            if(margin.Top > 0)
            {
                RequestedHeight -= margin.Top;
            }
            if(margin.Bottom > 0)
            {
                RequestedHeight -= margin.Bottom;
            }
            if(margin.Right > 0)
            {
                RequestedWidth -= margin.Right;
            }
            if(margin.Left > 0)
            {
                RequestedWidth -= margin.Left;
            }
            // This is the CSS shorthand order top, right, bottom, left, so the example yields
            // "margin:10px 2px 4px 8px;". The invariant culture keeps the number format the same
            // whatever culture the server runs under.
            style += string.Format(CultureInfo.InvariantCulture, "margin:{0}px {1}px {2}px {3}px;", margin.Top, margin.Right, margin.Bottom, margin.Left);
            // Min and max size rules are written only when the part asks for them, using the
            // part's raw requested values, which are not reduced by the margins.
            if(SilverPart.SetMinSize)
            {
                style += string.Format(CultureInfo.InvariantCulture, "min-height:{0}px;min-width:{1}px;", SilverPart.RequestedMinHeight, SilverPart.RequestedMinWidth);
            }
            if(SilverPart.SetMaxSize)
            {
                style += string.Format(CultureInfo.InvariantCulture, "max-height:{0}px;max-width:{1}px;", SilverPart.RequestedMaxHeight, SilverPart.RequestedMaxWidth);
            }
        }

        /// <summary>
        /// Returns the part's stored title unless it uses a custom title. In that case it loads the
        /// folder view data for Model.FolderId and takes the first folder data entry whose Name
        /// equals the part's FolderDataName. The stored title is replaced only when that entry
        /// exists and its OutputValue is a string, so a missing entry or a non-string value keeps
        /// the stored title.
        /// </summary>
        private string GetTitle()
        {
            var title = SilverPart.Title;
            if (SilverPart.UseCustomTitle)
            {
                var clientFolder = new FolderServiceClient();
                var context = Security.UserContextHolder.GetCurrentUserContext();
                var folderInfo = clientFolder.GetFolderViewData(context, Model.FolderId, new TorveNor.ServiceLayer.Actions.EntityActionType[] { TorveNor.ServiceLayer.Actions.EntityActionType.UseDetail });
                var folderData = folderInfo.FolderData;
                object value = null;
                // FirstOrDefault returns the first matching name, so duplicate names resolve to
                // the earliest entry.
                var titlePair = folderData.FirstOrDefault(pair => pair.Name == SilverPart.FolderDataName);
                if(titlePair != null)
                {
                    value = titlePair.OutputValue as string;
                }
                if (value != null) title = value as string;
            }
            return title;
        }
    }
}
