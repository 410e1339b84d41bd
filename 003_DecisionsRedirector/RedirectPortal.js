// Called by the Director page: the HTML portal (/h) when it is enabled and either the device is
// mobile or the HTML portal is preferred, otherwise the Silverlight portal (/sl); the original
// address, when there is one, is kept below the chosen portal.
function RedirectPortal(baseUri, osSupportsHtml, htmlPortalPreferred, htmlPortalEnabled, goToUri) {
    var html = htmlPortalEnabled == 'True' && (osSupportsHtml == 'True' || htmlPortalPreferred == 'True');
    window.location.href = baseUri + (html ? '/h' : '/sl') + goToUri;
}
