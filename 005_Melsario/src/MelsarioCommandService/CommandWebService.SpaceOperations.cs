/*
 * Wraps remote SOAP operations on spaces, subject areas, report exports and related jobs as client
 * methods, mostly in three forms. A blocking method passes its arguments, in order, to the base
 * Invoke. Invoke sends a document/literal wrapped request and returns the reply parts as an object
 * array whose first slot holds any return value. An Async method lazily builds and caches a
 * SendOrPostCallback in a per-operation field, then hands the same arguments plus an optional
 * userState to InvokeAsync. When the call ends, that callback unpacks InvokeCompletedEventArgs and
 * raises the matching completed handler, if one is attached, with error, cancel flag, user state
 * and any results.
 */
namespace Melsario.MelsarioCommandService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class CommandWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Starts setSubjectAreaDescription without blocking and returns at once; the outcome
        /// arrives only through setSubjectAreaDescriptionCompletedHandler. InvokeAsync finds its
        /// SOAP metadata by looking up, on this class, the method named by the string argument.
        /// That string must keep matching a blocking method that carries the SoapDocumentMethod
        /// attribute, or the call fails before anything is sent.
        /// </summary>
        public void setSubjectAreaDescriptionAsync(string token, string spaceID, string name, string description, object userState) {
            // The callback delegate is built once per client instance and then reused by every
            // later call of this operation, including calls still running at the same time; the
            // null check only avoids allocating a new delegate on each call.
            if ((this.setSubjectAreaDescriptionOperationCompleted == null)) {
                this.setSubjectAreaDescriptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetSubjectAreaDescriptionOperationCompleted);
            }
            // The array order must match the blocking method's parameter list, because the
            // serializer maps the values by position onto the wrapped request elements. Swapping
            // name and description here would send each value in the other's element without any
            // error.
            this.InvokeAsync("setSubjectAreaDescription", new object[] {
                        token,
                        spaceID,
                        name,
                        description}, this.setSubjectAreaDescriptionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when InvokeAsync finishes, posted to the synchronization context captured when the
        /// call started, such as a UI thread. Handlers can therefore touch that context's objects
        /// without marshalling.
        /// </summary>
        private void OnsetSubjectAreaDescriptionOperationCompleted(object arg) {
            // With no subscriber the outcome is dropped silently, including any exception in
            // Error. A caller that must see failures has to attach the handler before starting the
            // call.
            if ((this.setSubjectAreaDescriptionCompletedHandler != null)) {
                // The base class passes InvokeCompletedEventArgs to this callback, which carries
                // Results, Error, Cancelled and UserState for the finished call.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The operation returns nothing, so plain AsyncCompletedEventArgs is enough: only
                // the error, the cancel flag and the caller's userState are forwarded, and Results
                // is not read.
                this.setSubjectAreaDescriptionCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking call. The attribute supplies the SOAPAction and the request and response
        /// namespaces. The Wrapped style places token, spaceID and name as child elements of one
        /// element named after the operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/getSubjectAreaDescription", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string getSubjectAreaDescription(string token, string spaceID, string name) {
            // Invoke blocks until the reply arrives. A SOAP fault from the server surfaces as
            // SoapException, and an HTTP or network failure as WebException, so the return below
            // is skipped in those cases.
            object[] results = this.Invoke("getSubjectAreaDescription", new object[] {
                        token,
                        spaceID,
                        name});
            // The single return value sits in slot 0. A null there casts to null without error, so
            // callers should be ready for a null description.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState, so the completed event's UserState is null and this call has no
        /// key that CancelAsync could use to pick it out.
        /// </summary>
        public void getSubjectAreaDescriptionAsync(string token, string spaceID, string name) {
            this.getSubjectAreaDescriptionAsync(token, spaceID, name, null);
        }
        
        /// <summary>
        /// The userState comes back unchanged in the completed event's UserState, which lets one
        /// handler tell several outstanding calls of this operation apart.
        /// </summary>
        public void getSubjectAreaDescriptionAsync(string token, string spaceID, string name, object userState) {
            if ((this.getSubjectAreaDescriptionOperationCompleted == null)) {
                this.getSubjectAreaDescriptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSubjectAreaDescriptionOperationCompleted);
            }
            // Sends the same three values, in the same order, as the blocking
            // getSubjectAreaDescription above, so both forms produce the same request.
            this.InvokeAsync("getSubjectAreaDescription", new object[] {
                        token,
                        spaceID,
                        name}, this.getSubjectAreaDescriptionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the captured context once the call ends; unlike the void operations, the
        /// returned value is passed on to the handler here.
        /// </summary>
        private void OngetSubjectAreaDescriptionOperationCompleted(object arg) {
            if ((this.getSubjectAreaDescriptionCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps invokeArgs.Results in getSubjectAreaDescriptionCompletedEventArgs, so the
                // handler receives the description through that type instead of through a return
                // value.
                this.getSubjectAreaDescriptionCompletedHandler(this, new getSubjectAreaDescriptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking call that sends saContent as one string element, together with the token and
        /// spaceID.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/setSubjectArea", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void setSubjectArea(string token, string spaceID, string saContent) {
            // The array that Invoke returns is discarded because the operation declares no return
            // value; success shows only as the absence of an exception.
            this.Invoke("setSubjectArea", new object[] {
                        token,
                        spaceID,
                        saContent});
        }
        
        /// <summary>
        /// Forwards with a null userState; use the four-argument overload to tag the call for the
        /// completed handler.
        /// </summary>
        public void setSubjectAreaAsync(string token, string spaceID, string saContent) {
            this.setSubjectAreaAsync(token, spaceID, saContent, null);
        }
        
        public void setSubjectAreaAsync(string token, string spaceID, string saContent, object userState) {
            if ((this.setSubjectAreaOperationCompleted == null)) {
                this.setSubjectAreaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetSubjectAreaOperationCompleted);
            }
            // Runs setSubjectArea on the background path with the same argument order as the
            // blocking form; any failure shows up later in the completed event's Error, not as an
            // exception here.
            this.InvokeAsync("setSubjectArea", new object[] {
                        token,
                        spaceID,
                        saContent}, this.setSubjectAreaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards only error, cancellation and user state, since setSubjectArea returns nothing.
        /// </summary>
        private void OnsetSubjectAreaOperationCompleted(object arg) {
            if ((this.setSubjectAreaCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setSubjectAreaCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking call; spaceID and name are both sent, and no result is read back.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/deleteSubjectArea", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteSubjectArea(string token, string spaceID, string name) {
            // Any server-side failure comes back as an exception thrown from this line; there is
            // no status value to check.
            this.Invoke("deleteSubjectArea", new object[] {
                        token,
                        spaceID,
                        name});
        }
        
        public void deleteSubjectAreaAsync(string token, string spaceID, string name) {
            this.deleteSubjectAreaAsync(token, spaceID, name, null);
        }
        
        /// <summary>
        /// Same lazy-callback pattern as the other operations, keyed to
        /// deleteSubjectAreaOperationCompleted, so it never shares a callback with the other
        /// subject-area operations.
        /// </summary>
        public void deleteSubjectAreaAsync(string token, string spaceID, string name, object userState) {
            if ((this.deleteSubjectAreaOperationCompleted == null)) {
                this.deleteSubjectAreaOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteSubjectAreaOperationCompleted);
            }
            this.InvokeAsync("deleteSubjectArea", new object[] {
                        token,
                        spaceID,
                        name}, this.deleteSubjectAreaOperationCompleted, userState);
        }
        
        /// <summary>
        /// A handler that needs to know whether the delete succeeded must check the event's Error,
        /// because no result value is passed.
        /// </summary>
        private void OndeleteSubjectAreaOperationCompleted(object arg) {
            if ((this.deleteSubjectAreaCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteSubjectAreaCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking call that sends only the token and returns an array of UserSpace built from the
        /// reply.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/listSpaces", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserSpace[] listSpaces(string token) {
            // The request has one wrapped element, token.
            object[] results = this.Invoke("listSpaces", new object[] {
                        token});
            // The serializer builds the array from the reply. An absent element yields null and an
            // empty one yields a zero-length array, so callers should test for both before
            // looping.
            return ((UserSpace[])(results[0]));
        }
        
        public void listSpacesAsync(string token) {
            this.listSpacesAsync(token, null);
        }
        
        /// <summary>
        /// Takes no spaceID, unlike most operations here; the only request value besides userState
        /// is the token.
        /// </summary>
        public void listSpacesAsync(string token, object userState) {
            if ((this.listSpacesOperationCompleted == null)) {
                this.listSpacesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistSpacesOperationCompleted);
            }
            this.InvokeAsync("listSpaces", new object[] {
                        token}, this.listSpacesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Reports the list through listSpacesCompletedEventArgs built from Results, so the handler
        /// reads the array from that object.
        /// </summary>
        private void OnlistSpacesOperationCompleted(object arg) {
            if ((this.listSpacesCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listSpacesCompletedHandler(this, new listSpacesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking call that returns whatever string the server sends; this method neither parses
        /// nor checks it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/deleteLastDataFromSpace", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string deleteLastDataFromSpace(string token, string spaceID) {
            // Sends token and spaceID only.
            object[] results = this.Invoke("deleteLastDataFromSpace", new object[] {
                        token,
                        spaceID});
            // A null reply value comes back as null after the cast.
            return ((string)(results[0]));
        }
        
        public void deleteLastDataFromSpaceAsync(string token, string spaceID) {
            this.deleteLastDataFromSpaceAsync(token, spaceID, null);
        }
        
        /// <summary>
        /// Builds the callback once and starts deleteLastDataFromSpace on the background path.
        /// </summary>
        public void deleteLastDataFromSpaceAsync(string token, string spaceID, object userState) {
            if ((this.deleteLastDataFromSpaceOperationCompleted == null)) {
                this.deleteLastDataFromSpaceOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteLastDataFromSpaceOperationCompleted);
            }
            this.InvokeAsync("deleteLastDataFromSpace", new object[] {
                        token,
                        spaceID}, this.deleteLastDataFromSpaceOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes invokeArgs.Results into deleteLastDataFromSpaceCompletedEventArgs so the returned
        /// string reaches the handler.
        /// </summary>
        private void OndeleteLastDataFromSpaceOperationCompleted(object arg) {
            if ((this.deleteLastDataFromSpaceCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteLastDataFromSpaceCompletedHandler(this, new deleteLastDataFromSpaceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Has the same signature as deleteLastDataFromSpace; only the operation string and the
        /// SOAPAction differ. Getting either wrong would quietly run the other server operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/deleteAllDataFromSpace", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string deleteAllDataFromSpace(string token, string spaceID) {
            // The operation name here must stay "deleteAllDataFromSpace" to match both this method
            // and its attribute.
            object[] results = this.Invoke("deleteAllDataFromSpace", new object[] {
                        token,
                        spaceID});
            return ((string)(results[0]));
        }
        
        public void deleteAllDataFromSpaceAsync(string token, string spaceID) {
            this.deleteAllDataFromSpaceAsync(token, spaceID, null);
        }
        
        /// <summary>
        /// The background form; it reaches the same server operation as the blocking method above.
        /// </summary>
        public void deleteAllDataFromSpaceAsync(string token, string spaceID, object userState) {
            if ((this.deleteAllDataFromSpaceOperationCompleted == null)) {
                this.deleteAllDataFromSpaceOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteAllDataFromSpaceOperationCompleted);
            }
            this.InvokeAsync("deleteAllDataFromSpace", new object[] {
                        token,
                        spaceID}, this.deleteAllDataFromSpaceOperationCompleted, userState);
        }
        
        /// <summary>
        /// The string result is forwarded inside deleteAllDataFromSpaceCompletedEventArgs.
        /// </summary>
        private void OndeleteAllDataFromSpaceOperationCompleted(object arg) {
            if ((this.deleteAllDataFromSpaceCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteAllDataFromSpaceCompletedHandler(this, new deleteAllDataFromSpaceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking call with no result. The parameter is spelled spaceId here, not spaceID as
        /// elsewhere. With literal wrapped encoding, element names come from parameter names, so
        /// renaming a parameter changes the element sent on the wire.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/executeScheduledReport", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void executeScheduledReport(string token, string spaceId, string reportScheduleName) {
            // The schedule is named by reportScheduleName; success shows only as the absence of an
            // exception.
            this.Invoke("executeScheduledReport", new object[] {
                        token,
                        spaceId,
                        reportScheduleName});
        }
        
        public void executeScheduledReportAsync(string token, string spaceId, string reportScheduleName) {
            this.executeScheduledReportAsync(token, spaceId, reportScheduleName, null);
        }
        
        /// <summary>
        /// The background form; the argument order token, spaceId, reportScheduleName must match
        /// the blocking method.
        /// </summary>
        public void executeScheduledReportAsync(string token, string spaceId, string reportScheduleName, object userState) {
            if ((this.executeScheduledReportOperationCompleted == null)) {
                this.executeScheduledReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexecuteScheduledReportOperationCompleted);
            }
            this.InvokeAsync("executeScheduledReport", new object[] {
                        token,
                        spaceId,
                        reportScheduleName}, this.executeScheduledReportOperationCompleted, userState);
        }
        
        /// <summary>
        /// Since nothing is returned, the handler gets plain AsyncCompletedEventArgs.
        /// </summary>
        private void OnexecuteScheduledReportOperationCompleted(object arg) {
            if ((this.executeScheduledReportCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.executeScheduledReportCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking call with six arguments, including a Filter array and two ints. No range check
        /// happens here, so a zoomFactor or page of zero or below reaches the server unchanged.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/exportReportToPNG", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string exportReportToPNG(string token, string spaceId, string reportPath, Filter[] reportFilters, int zoomFactor, int page) {
            // The ints are boxed into the object array and serialized as integer elements, in
            // positions five and six of the wrapped request.
            object[] results = this.Invoke("exportReportToPNG", new object[] {
                        token,
                        spaceId,
                        reportPath,
                        reportFilters,
                        zoomFactor,
                        page});
            // Returns the server's string result from slot 0 without interpretation.
            return ((string)(results[0]));
        }
        
        public void exportReportToPNGAsync(string token, string spaceId, string reportPath, Filter[] reportFilters, int zoomFactor, int page) {
            // Passes all six values plus a null userState to the full overload.
            this.exportReportToPNGAsync(token, spaceId, reportPath, reportFilters, zoomFactor, page, null);
        }
        
        public void exportReportToPNGAsync(string token, string spaceId, string reportPath, Filter[] reportFilters, int zoomFactor, int page, object userState) {
            if ((this.exportReportToPNGOperationCompleted == null)) {
                this.exportReportToPNGOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexportReportToPNGOperationCompleted);
            }
            // Same six values in the same order as the blocking form; moving zoomFactor and page
            // would send each in the other's element.
            this.InvokeAsync("exportReportToPNG", new object[] {
                        token,
                        spaceId,
                        reportPath,
                        reportFilters,
                        zoomFactor,
                        page}, this.exportReportToPNGOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the string result through exportReportToPNGCompletedEventArgs.
        /// </summary>
        private void OnexportReportToPNGOperationCompleted(object arg) {
            if ((this.exportReportToPNGCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exportReportToPNGCompletedHandler(this, new exportReportToPNGCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Like exportReportToPNG but without zoomFactor and page; token, spaceId, reportPath and
        /// the filters are sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/exportReportToPDF", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string exportReportToPDF(string token, string spaceId, string reportPath, Filter[] reportFilters) {
            // The filter array is passed as a single argument and serialized by the XML serializer
            // as a repeated element list.
            object[] results = this.Invoke("exportReportToPDF", new object[] {
                        token,
                        spaceId,
                        reportPath,
                        reportFilters});
            return ((string)(results[0]));
        }
        
        public void exportReportToPDFAsync(string token, string spaceId, string reportPath, Filter[] reportFilters) {
            this.exportReportToPDFAsync(token, spaceId, reportPath, reportFilters, null);
        }
        
        /// <summary>
        /// The background form, using its own cached callback field.
        /// </summary>
        public void exportReportToPDFAsync(string token, string spaceId, string reportPath, Filter[] reportFilters, object userState) {
            if ((this.exportReportToPDFOperationCompleted == null)) {
                this.exportReportToPDFOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexportReportToPDFOperationCompleted);
            }
            this.InvokeAsync("exportReportToPDF", new object[] {
                        token,
                        spaceId,
                        reportPath,
                        reportFilters}, this.exportReportToPDFOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards Results through exportReportToPDFCompletedEventArgs.
        /// </summary>
        private void OnexportReportToPDFOperationCompleted(object arg) {
            if ((this.exportReportToPDFCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exportReportToPDFCompletedHandler(this, new exportReportToPDFCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same four-argument shape as exportReportToPDF; only the operation string, SOAPAction and
        /// completion type differ.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/exportReportToPPT", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string exportReportToPPT(string token, string spaceId, string reportPath, Filter[] reportFilters) {
            // The operation name string must equal this method's name so Invoke finds this
            // attribute.
            object[] results = this.Invoke("exportReportToPPT", new object[] {
                        token,
                        spaceId,
                        reportPath,
                        reportFilters});
            return ((string)(results[0]));
        }
        
        public void exportReportToPPTAsync(string token, string spaceId, string reportPath, Filter[] reportFilters) {
            this.exportReportToPPTAsync(token, spaceId, reportPath, reportFilters, null);
        }
        
        /// <summary>
        /// Background form of exportReportToPPT with the same argument order.
        /// </summary>
        public void exportReportToPPTAsync(string token, string spaceId, string reportPath, Filter[] reportFilters, object userState) {
            if ((this.exportReportToPPTOperationCompleted == null)) {
                this.exportReportToPPTOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexportReportToPPTOperationCompleted);
            }
            this.InvokeAsync("exportReportToPPT", new object[] {
                        token,
                        spaceId,
                        reportPath,
                        reportFilters}, this.exportReportToPPTOperationCompleted, userState);
        }
        
        /// <summary>
        /// Unpacks the completion and raises exportReportToPPTCompletedHandler only when a
        /// subscriber exists.
        /// </summary>
        private void OnexportReportToPPTOperationCompleted(object arg) {
            if ((this.exportReportToPPTCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exportReportToPPTCompletedHandler(this, new exportReportToPPTCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same four-argument export shape as the PDF and PPT operations, routed to its own server
        /// operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/exportReportToXLS", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string exportReportToXLS(string token, string spaceId, string reportPath, Filter[] reportFilters) {
            // The reply's string comes back in slot 0 and is cast below.
            object[] results = this.Invoke("exportReportToXLS", new object[] {
                        token,
                        spaceId,
                        reportPath,
                        reportFilters});
            return ((string)(results[0]));
        }
        
        public void exportReportToXLSAsync(string token, string spaceId, string reportPath, Filter[] reportFilters) {
            this.exportReportToXLSAsync(token, spaceId, reportPath, reportFilters, null);
        }
        
        /// <summary>
        /// Background form; the cached delegate is exportReportToXLSOperationCompleted.
        /// </summary>
        public void exportReportToXLSAsync(string token, string spaceId, string reportPath, Filter[] reportFilters, object userState) {
            if ((this.exportReportToXLSOperationCompleted == null)) {
                this.exportReportToXLSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexportReportToXLSOperationCompleted);
            }
            this.InvokeAsync("exportReportToXLS", new object[] {
                        token,
                        spaceId,
                        reportPath,
                        reportFilters}, this.exportReportToXLSOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards Results through exportReportToXLSCompletedEventArgs.
        /// </summary>
        private void OnexportReportToXLSOperationCompleted(object arg) {
            if ((this.exportReportToXLSCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exportReportToXLSCompletedHandler(this, new exportReportToXLSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Another export with the same arguments; a caller switching format only changes which
        /// method it calls.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/exportReportToCSV", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string exportReportToCSV(string token, string spaceId, string reportPath, Filter[] reportFilters) {
            // Blocks until the server replies or an exception is thrown.
            object[] results = this.Invoke("exportReportToCSV", new object[] {
                        token,
                        spaceId,
                        reportPath,
                        reportFilters});
            return ((string)(results[0]));
        }
        
        public void exportReportToCSVAsync(string token, string spaceId, string reportPath, Filter[] reportFilters) {
            this.exportReportToCSVAsync(token, spaceId, reportPath, reportFilters, null);
        }
        
        /// <summary>
        /// Background form of exportReportToCSV.
        /// </summary>
        public void exportReportToCSVAsync(string token, string spaceId, string reportPath, Filter[] reportFilters, object userState) {
            if ((this.exportReportToCSVOperationCompleted == null)) {
                this.exportReportToCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexportReportToCSVOperationCompleted);
            }
            this.InvokeAsync("exportReportToCSV", new object[] {
                        token,
                        spaceId,
                        reportPath,
                        reportFilters}, this.exportReportToCSVOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the CSV completed handler with the string result wrapped in
        /// exportReportToCSVCompletedEventArgs.
        /// </summary>
        private void OnexportReportToCSVOperationCompleted(object arg) {
            if ((this.exportReportToCSVCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exportReportToCSVCompletedHandler(this, new exportReportToCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The RTF export follows the same shape as the other four-argument exports.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/exportReportToRTF", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string exportReportToRTF(string token, string spaceId, string reportPath, Filter[] reportFilters) {
            // Sends token, spaceId, reportPath and reportFilters in that order.
            object[] results = this.Invoke("exportReportToRTF", new object[] {
                        token,
                        spaceId,
                        reportPath,
                        reportFilters});
            return ((string)(results[0]));
        }
        
        public void exportReportToRTFAsync(string token, string spaceId, string reportPath, Filter[] reportFilters) {
            this.exportReportToRTFAsync(token, spaceId, reportPath, reportFilters, null);
        }
        
        /// <summary>
        /// Background form of exportReportToRTF with its own callback field.
        /// </summary>
        public void exportReportToRTFAsync(string token, string spaceId, string reportPath, Filter[] reportFilters, object userState) {
            if ((this.exportReportToRTFOperationCompleted == null)) {
                this.exportReportToRTFOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexportReportToRTFOperationCompleted);
            }
            this.InvokeAsync("exportReportToRTF", new object[] {
                        token,
                        spaceId,
                        reportPath,
                        reportFilters}, this.exportReportToRTFOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the result through exportReportToRTFCompletedEventArgs when a handler is
        /// attached.
        /// </summary>
        private void OnexportReportToRTFOperationCompleted(object arg) {
            if ((this.exportReportToRTFCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exportReportToRTFCompletedHandler(this, new exportReportToRTFCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking call that takes a separate exportToken string besides the session token, and no
        /// space or report arguments.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/getExportData", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string getExportData(string token, string exportToken) {
            // Sends only token and exportToken.
            object[] results = this.Invoke("getExportData", new object[] {
                        token,
                        exportToken});
            // Returns the reply string from slot 0 as-is.
            return ((string)(results[0]));
        }
        
        public void getExportDataAsync(string token, string exportToken) {
            this.getExportDataAsync(token, exportToken, null);
        }
        
        /// <summary>
        /// Background form of getExportData.
        /// </summary>
        public void getExportDataAsync(string token, string exportToken, object userState) {
            if ((this.getExportDataOperationCompleted == null)) {
                this.getExportDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetExportDataOperationCompleted);
            }
            this.InvokeAsync("getExportData", new object[] {
                        token,
                        exportToken}, this.getExportDataOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes Results through getExportDataCompletedEventArgs to the handler.
        /// </summary>
        private void OngetExportDataOperationCompleted(object arg) {
            if ((this.getExportDataCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getExportDataCompletedHandler(this, new getExportDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking call with no result. The password travels as a plain string element in the SOAP
        /// body, so any protection in transit comes only from the transport that the client's Url
        /// selects.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/setSpaceSSOPassword", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void setSpaceSSOPassword(string token, string spaceID, string password) {
            // Success shows only as the absence of an exception.
            this.Invoke("setSpaceSSOPassword", new object[] {
                        token,
                        spaceID,
                        password});
        }
        
        public void setSpaceSSOPasswordAsync(string token, string spaceID, string password) {
            this.setSpaceSSOPasswordAsync(token, spaceID, password, null);
        }
        
        /// <summary>
        /// Background form; the password is held in the argument array until the request is sent.
        /// </summary>
        public void setSpaceSSOPasswordAsync(string token, string spaceID, string password, object userState) {
            if ((this.setSpaceSSOPasswordOperationCompleted == null)) {
                this.setSpaceSSOPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetSpaceSSOPasswordOperationCompleted);
            }
            this.InvokeAsync("setSpaceSSOPassword", new object[] {
                        token,
                        spaceID,
                        password}, this.setSpaceSSOPasswordOperationCompleted, userState);
        }
        
        /// <summary>
        /// Only error, cancellation and user state are forwarded, since nothing is returned.
        /// </summary>
        private void OnsetSpaceSSOPasswordOperationCompleted(object arg) {
            if ((this.setSpaceSSOPasswordCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setSpaceSSOPasswordCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking call taking token and spaceID and returning the server's string result.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/extractSalesforceData", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string extractSalesforceData(string token, string spaceID) {
            // The operation string must match this method name for Invoke to find the metadata.
            object[] results = this.Invoke("extractSalesforceData", new object[] {
                        token,
                        spaceID});
            return ((string)(results[0]));
        }
        
        public void extractSalesforceDataAsync(string token, string spaceID) {
            this.extractSalesforceDataAsync(token, spaceID, null);
        }
        
        /// <summary>
        /// Background form with its own lazily built callback.
        /// </summary>
        public void extractSalesforceDataAsync(string token, string spaceID, object userState) {
            if ((this.extractSalesforceDataOperationCompleted == null)) {
                this.extractSalesforceDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnextractSalesforceDataOperationCompleted);
            }
            this.InvokeAsync("extractSalesforceData", new object[] {
                        token,
                        spaceID}, this.extractSalesforceDataOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards Results through extractSalesforceDataCompletedEventArgs.
        /// </summary>
        private void OnextractSalesforceDataOperationCompleted(object arg) {
            if ((this.extractSalesforceDataCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.extractSalesforceDataCompletedHandler(this, new extractSalesforceDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking call that sends the configfile string along with token and spaceID, and returns
        /// a string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/getSpaceJNLPFile", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string getSpaceJNLPFile(string token, string spaceID, string configfile) {
            // Three values in order: token, spaceID, configfile.
            object[] results = this.Invoke("getSpaceJNLPFile", new object[] {
                        token,
                        spaceID,
                        configfile});
            // A null reply value passes through the cast as null.
            return ((string)(results[0]));
        }
        
        public void getSpaceJNLPFileAsync(string token, string spaceID, string configfile) {
            this.getSpaceJNLPFileAsync(token, spaceID, configfile, null);
        }
        
        /// <summary>
        /// Background form of getSpaceJNLPFile with the same argument order.
        /// </summary>
        public void getSpaceJNLPFileAsync(string token, string spaceID, string configfile, object userState) {
            if ((this.getSpaceJNLPFileOperationCompleted == null)) {
                this.getSpaceJNLPFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSpaceJNLPFileOperationCompleted);
            }
            this.InvokeAsync("getSpaceJNLPFile", new object[] {
                        token,
                        spaceID,
                        configfile}, this.getSpaceJNLPFileOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the captured context after getSpaceJNLPFile completes.
        /// </summary>
        private void OngetSpaceJNLPFileOperationCompleted(object arg) {
            if ((this.getSpaceJNLPFileCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps Results, Error, Cancelled and UserState in
                // getSpaceJNLPFileCompletedEventArgs so the handler can read the returned string.
                this.getSpaceJNLPFileCompletedHandler(this, new getSpaceJNLPFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
