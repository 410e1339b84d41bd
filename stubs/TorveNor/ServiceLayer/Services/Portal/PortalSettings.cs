// Stand-in for the platform's portal settings: not the maker's code. The single row of the table
// "portalsettings" of TorveNor.StandIn.PlatformStore.
namespace TorveNor.ServiceLayer.Services.Portal
{
    public partial class PortalSettings
    {
        public string DefaultEmailAddress { get; set; }
        public string Theme { get; set; }
        public byte[] Logo { get; set; }
        public bool EnableGuestAccount { get; set; }
        public bool ShowHomeFolder { get; set; } = true;
        public bool ShowSpinnerForFlowRuntime { get; set; }
        public bool ShowDeveloperLevelErrors { get; set; }
        public string HomeFolderID { get; set; }
        public string ApplicationStoreFolderID { get; set; }
        public bool ShowApplicationStore { get; set; }
        public bool ShowApplicationStoreInRoot { get; set; }
        public string DefaultFolderID { get; set; }
        // How page parts of each kind look unless a part sets its own.
        public bool SilverPartBaseHasDarkTheme { get; set; }
        public bool SilverPartBaseHideActionMenu { get; set; }
        public bool SilverPartBaseHideHeader { get; set; }
        public bool SilverPartBaseIsClosable { get; set; }
        public bool SilverPartBaseIsCollapsable { get; set; }
        public bool SilverPartBaseIsTransparent { get; set; }
        public bool SilverPartBaseShowActionsAsIcons { get; set; }
        public bool SilverPartBaseShowActionsOnHeader { get; set; }
        public bool SilverPartBaseSmallTitle { get; set; }
        public int SilverPartBaseVerticalMarginAtBorder { get; set; }
        public int SilverPartBaseHorizontalMarginAtBorder { get; set; }
        public int SilverPartBaseVerticalMarginInside { get; set; }
        public int SilverPartBaseHorizontalMarginInside { get; set; }
        public bool SilverPartContainerHasDarkTheme { get; set; }
        public bool SilverPartContainerHideActionMenu { get; set; }
        public bool SilverPartContainerHideHeader { get; set; }
        public bool SilverPartContainerIsClosable { get; set; }
        public bool SilverPartContainerIsCollapsable { get; set; }
        public bool SilverPartContainerIsTransparent { get; set; }
        public bool SilverPartContainerShowActionsAsIcons { get; set; }
        public bool SilverPartContainerShowActionsOnHeader { get; set; }
        public bool SilverPartContainerSmallTitle { get; set; }
        public int SilverPartContainerVerticalMarginAtBorder { get; set; }
        public int SilverPartContainerHorizontalMarginAtBorder { get; set; }
        public int SilverPartContainerVerticalMarginInside { get; set; }
        public int SilverPartContainerHorizontalMarginInside { get; set; }
        public bool SilverPartChildHasDarkTheme { get; set; }
        public bool SilverPartChildHideActionMenu { get; set; }
        public bool SilverPartChildHideHeader { get; set; }
        public bool SilverPartChildIsClosable { get; set; }
        public bool SilverPartChildIsCollapsable { get; set; }
        public bool SilverPartChildIsTransparent { get; set; }
        public bool SilverPartChildShowActionsAsIcons { get; set; }
        public bool SilverPartChildShowActionsOnHeader { get; set; }
        public bool SilverPartChildSmallTitle { get; set; }
        public int SilverPartChildVerticalMarginAtBorder { get; set; }
        public int SilverPartChildHorizontalMarginAtBorder { get; set; }
        public int SilverPartChildVerticalMarginInside { get; set; }
        public int SilverPartChildHorizontalMarginInside { get; set; }
        public bool SilverPartChromelessHasDarkTheme { get; set; }
        public bool SilverPartChromelessHideActionMenu { get; set; }
        public bool SilverPartChromelessHideHeader { get; set; }
        public bool SilverPartChromelessIsClosable { get; set; }
        public bool SilverPartChromelessIsCollapsable { get; set; }
        public bool SilverPartChromelessIsTransparent { get; set; }
        public bool SilverPartChromelessShowActionsAsIcons { get; set; }
        public bool SilverPartChromelessShowActionsOnHeader { get; set; }
        public bool SilverPartChromelessSmallTitle { get; set; }
        public int SilverPartChromelessVerticalMarginAtBorder { get; set; }
        public int SilverPartChromelessHorizontalMarginAtBorder { get; set; }
        public int SilverPartChromelessVerticalMarginInside { get; set; }
        public int SilverPartChromelessHorizontalMarginInside { get; set; }
    }
}
