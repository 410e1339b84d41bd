namespace Melsario.MelsarioCommandService {
    public partial class CommandWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// T is constrained to class rather than Delegate, so the casts through object are what let
        /// Delegate.Combine accept it; T must be a delegate type or the cast throws
        /// InvalidCastException.
        /// </summary>
        private static void CombineHandler<T>(ref T field, T value) where T : class {
            // Lock-free add: read the field, build a new combined delegate, and publish it only if
            // the field still holds the value read; otherwise retry with the value another thread
            // stored. Delegates are immutable, so a lost race only wastes the combined copy and
            // never corrupts the list.
            T current = field;
            T previous;
            do {
                previous = current;
                // Delegate.Combine returns value when previous is null and previous when value is
                // null, so the first subscription and a null subscription need no special case.
                // Adding the same handler twice keeps both entries, and it will be invoked twice.
                T combined = (T)(object)System.Delegate.Combine((System.Delegate)(object)previous, (System.Delegate)(object)value);
                // CompareExchange returns what the field held before the call; the write happened
                // only if that equals previous, which the loop tests by reference.
                current = System.Threading.Interlocked.CompareExchange<T>(ref field, combined, previous);
            } while ((object)current != (object)previous);
        }
        
        private static void RemoveHandler<T>(ref T field, T value) where T : class {
            // Same retry loop as CombineHandler, so concurrent add and remove on one event never
            // drop each other's change.
            T current = field;
            T previous;
            do {
                previous = current;
                // Delegate.Remove takes out only the last matching occurrence, so a handler added
                // twice must be removed twice. Removing a handler that is absent, or removing from
                // a null field, returns previous unchanged and is not an error. Removing the only
                // handler yields null, so readers of the field must test for null before invoking.
                T remaining = (T)(object)System.Delegate.Remove((System.Delegate)(object)previous, (System.Delegate)(object)value);
                current = System.Threading.Interlocked.CompareExchange<T>(ref field, remaining, previous);
            } while ((object)current != (object)previous);
        }

        /// <remarks/>
        public event addAllowedIPAddrForAccountCompletedEventHandler addAllowedIPAddrForAccountCompleted {
            // Each event has its own backing field; pairing an event with the wrong field in add
            // or remove would route completion notices to another operation's subscribers, so the
            // add and remove of one event must name the same field.
            add { CombineHandler(ref at, value); }
            remove { RemoveHandler(ref at, value); }
        }

        /// <remarks/>
        public event removeAllowedIPAddrForAccountCompletedEventHandler removeAllowedIPAddrForAccountCompleted {
            add { CombineHandler(ref au, value); }
            remove { RemoveHandler(ref au, value); }
        }
        
        /// <remarks/>
        public event setVariableInSpaceCompletedEventHandler setVariableInSpaceCompleted {
            add { CombineHandler(ref av, value); }
            remove { RemoveHandler(ref av, value); }
        }
        
        /// <remarks/>
        public event addUserCompletedEventHandler addUserCompleted {
            add { CombineHandler(ref aw, value); }
            remove { RemoveHandler(ref aw, value); }
        }

        /// <remarks/>
        public event executeQueryInSpaceCompletedEventHandler executeQueryInSpaceCompleted {
            add { CombineHandler(ref ax, value); }
            remove { RemoveHandler(ref ax, value); }
        }
        
        /// <remarks/>
        public event queryMoreCompletedEventHandler queryMoreCompleted {
            add { CombineHandler(ref ay, value); }
            remove { RemoveHandler(ref ay, value); }
        }
        
        /// <remarks/>
        public event beginDataUploadCompletedEventHandler beginDataUploadCompleted {
            add { CombineHandler(ref az, value); }
            remove { RemoveHandler(ref az, value); }
        }
        
        /// <remarks/>
        public event setDataUploadOptionsCompletedEventHandler setDataUploadOptionsCompleted {
            add { CombineHandler(ref ba, value); }
            remove { RemoveHandler(ref ba, value); }
        }
        
        /// <remarks/>
        public event uploadDataCompletedEventHandler uploadDataCompleted {
            add { CombineHandler(ref bb, value); }
            remove { RemoveHandler(ref bb, value); }
        }
        
        /// <remarks/>
        public event finishDataUploadCompletedEventHandler finishDataUploadCompleted {
            add { CombineHandler(ref bc, value); }
            remove { RemoveHandler(ref bc, value); }
        }
        
        /// <remarks/>
        public event isDataUploadCompleteCompletedEventHandler isDataUploadCompleteCompleted {
            add { CombineHandler(ref bd, value); }
            remove { RemoveHandler(ref bd, value); }
        }
        
        /// <remarks/>
        public event getDataUploadStatusCompletedEventHandler getDataUploadStatusCompleted {
            add { CombineHandler(ref be, value); }
            remove { RemoveHandler(ref be, value); }
        }
        
        /// <remarks/>
        public event isJobCompleteCompletedEventHandler isJobCompleteCompleted {
            add { CombineHandler(ref bf, value); }
            remove { RemoveHandler(ref bf, value); }
        }
        
        /// <remarks/>
        public event getJobStatusCompletedEventHandler getJobStatusCompleted {
            add { CombineHandler(ref bg, value); }
            remove { RemoveHandler(ref bg, value); }
        }
        
        /// <remarks/>
        public event publishDataCompletedEventHandler publishDataCompleted {
            add { CombineHandler(ref bh, value); }
            remove { RemoveHandler(ref bh, value); }
        }
        
        /// <remarks/>
        public event isPublishingCompleteCompletedEventHandler isPublishingCompleteCompleted {
            add { CombineHandler(ref bi, value); }
            remove { RemoveHandler(ref bi, value); }
        }
        
        /// <remarks/>
        public event getPublishingStatusCompletedEventHandler getPublishingStatusCompleted {
            add { CombineHandler(ref bj, value); }
            remove { RemoveHandler(ref bj, value); }
        }
        
        /// <remarks/>
        public event getVariablesForSpaceCompletedEventHandler getVariablesForSpaceCompleted {
            add { CombineHandler(ref bk, value); }
            remove { RemoveHandler(ref bk, value); }
        }
        
        /// <remarks/>
        public event getDirectoryContentsCompletedEventHandler getDirectoryContentsCompleted {
            add { CombineHandler(ref bl, value); }
            remove { RemoveHandler(ref bl, value); }
        }
        
        /// <remarks/>
        public event getDirectoryPermissionsCompletedEventHandler getDirectoryPermissionsCompleted {
            add { CombineHandler(ref bm, value); }
            remove { RemoveHandler(ref bm, value); }
        }
        
        /// <remarks/>
        public event setDirectoryPermissionCompletedEventHandler setDirectoryPermissionCompleted {
            add { CombineHandler(ref bn, value); }
            remove { RemoveHandler(ref bn, value); }
        }
        
        /// <remarks/>
        public event setDirectoryPermissionsCompletedEventHandler setDirectoryPermissionsCompleted {
            add { CombineHandler(ref bo, value); }
            remove { RemoveHandler(ref bo, value); }
        }
        
        /// <remarks/>
        public event copyFileOrDirectoryCompletedEventHandler copyFileOrDirectoryCompleted {
            add { CombineHandler(ref bp, value); }
            remove { RemoveHandler(ref bp, value); }
        }
        
        /// <remarks/>
        public event copyFileCompletedEventHandler copyFileCompleted {
            add { CombineHandler(ref bq, value); }
            remove { RemoveHandler(ref bq, value); }
        }
        
        /// <remarks/>
        public event deleteFileOrDirectoryCompletedEventHandler deleteFileOrDirectoryCompleted {
            add { CombineHandler(ref br, value); }
            remove { RemoveHandler(ref br, value); }
        }
        
        /// <remarks/>
        public event renameFileOrDirectoryCompletedEventHandler renameFileOrDirectoryCompleted {
            add { CombineHandler(ref bs, value); }
            remove { RemoveHandler(ref bs, value); }
        }
        
        /// <remarks/>
        public event createNewDirectoryCompletedEventHandler createNewDirectoryCompleted {
            add { CombineHandler(ref bt, value); }
            remove { RemoveHandler(ref bt, value); }
        }
        
        /// <remarks/>
        public event checkAndCreateDirectoryCompletedEventHandler checkAndCreateDirectoryCompleted {
            add { CombineHandler(ref bu, value); }
            remove { RemoveHandler(ref bu, value); }
        }
    }
}
