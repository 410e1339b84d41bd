/*
 * Lets callers subscribe to and unsubscribe from the ...Completed events of this
 * SoapHttpClientProtocol subclass, with each event keeping its handlers in its own delegate field.
 * Every add accessor goes through CombineHandler and every remove accessor through RemoveHandler.
 * Both helpers update the field with a compare-and-swap loop instead of a lock, so two threads
 * changing the same event at once cannot lose each other's change. The field always ends up
 * holding a whole invocation list that reflects every add and remove in some order.
 */
namespace Melsario.MelsarioCommandService {
    public partial class CommandWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Appends value to the delegate stored in field, using the same read, build and swap loop
        /// as RemoveHandler so that adds and removes on one field can interleave across threads.
        /// </summary>
        private static void CombineHandler<T>(ref T field, T value) where T : class {
            // This is a single snapshot of the field. Later reads come only from CompareExchange's
            // return value, so every attempt compares against the exact reference its new list was
            // built from.
            T current = field;
            T previous;
            do {
                previous = current;
                // Going through object lets the generic T be converted to and from
                // System.Delegate, which the class constraint alone does not allow. A T that is
                // not a delegate type fails here with InvalidCastException. Delegate.Combine with
                // a null previous returns value itself, so the first subscriber becomes the whole
                // list.
                T combined = (T)(object)System.Delegate.Combine((System.Delegate)(object)previous, (System.Delegate)(object)value);
                // The new list is stored only if field still holds previous, and the call returns
                // whatever field held beforehand. For example, this thread reads L1 and another
                // thread then stores L2. The exchange fails and returns L2, and the next pass
                // combines value onto L2 instead of discarding the other thread's handler.
                current = System.Threading.Interlocked.CompareExchange<T>(ref field, combined, previous);
            } while ((object)current != (object)previous);
        }
        
        /// <summary>
        /// Takes value back out of the delegate stored in field. It retries the same way as
        /// CombineHandler whenever another thread changed the field between the read and the write.
        /// </summary>
        private static void RemoveHandler<T>(ref T field, T value) where T : class {
            T current = field;
            T previous;
            do {
                previous = current;
                // Delegate.Remove drops only the last occurrence of value's invocation list. For
                // example, [h1, h2, h1] minus h1 gives [h1, h2]. If value is not present, previous
                // comes back unchanged. If nothing is left, the result is null, so the field
                // returns to its empty state.
                T remaining = (T)(object)System.Delegate.Remove((System.Delegate)(object)previous, (System.Delegate)(object)value);
                // When value was not subscribed, this writes the same reference back, and the loop
                // ends after one pass.
                current = System.Threading.Interlocked.CompareExchange<T>(ref field, remaining, previous);
            } while ((object)current != (object)previous);
        }

        /// <remarks/>
        public event addAllowedIPAddrForAccountCompletedEventHandler addAllowedIPAddrForAccountCompleted {
            // The backing field is passed by ref so the helper can swap the shared field itself.
            // Passing it by value would update only a local copy, and the subscription would be
            // lost.
            add { CombineHandler(ref addAllowedIPAddrForAccountCompletedHandler, value); }
            // Removing a handler that was never added, or removing null, leaves the stored list as
            // it was.
            remove { RemoveHandler(ref addAllowedIPAddrForAccountCompletedHandler, value); }
        }

        /// <remarks/>
        public event removeAllowedIPAddrForAccountCompletedEventHandler removeAllowedIPAddrForAccountCompleted {
            add { CombineHandler(ref removeAllowedIPAddrForAccountCompletedHandler, value); }
            remove { RemoveHandler(ref removeAllowedIPAddrForAccountCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event setVariableInSpaceCompletedEventHandler setVariableInSpaceCompleted {
            add { CombineHandler(ref setVariableInSpaceCompletedHandler, value); }
            remove { RemoveHandler(ref setVariableInSpaceCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event addUserCompletedEventHandler addUserCompleted {
            // Adding the same handler twice stores it twice, so it is invoked twice; each remove
            // takes away only one of those entries.
            add { CombineHandler(ref addUserCompletedHandler, value); }
            remove { RemoveHandler(ref addUserCompletedHandler, value); }
        }

        /// <remarks/>
        public event executeQueryInSpaceCompletedEventHandler executeQueryInSpaceCompleted {
            add { CombineHandler(ref executeQueryInSpaceCompletedHandler, value); }
            remove { RemoveHandler(ref executeQueryInSpaceCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event queryMoreCompletedEventHandler queryMoreCompleted {
            add { CombineHandler(ref queryMoreCompletedHandler, value); }
            remove { RemoveHandler(ref queryMoreCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event beginDataUploadCompletedEventHandler beginDataUploadCompleted {
            add { CombineHandler(ref beginDataUploadCompletedHandler, value); }
            remove { RemoveHandler(ref beginDataUploadCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event setDataUploadOptionsCompletedEventHandler setDataUploadOptionsCompleted {
            add { CombineHandler(ref setDataUploadOptionsCompletedHandler, value); }
            remove { RemoveHandler(ref setDataUploadOptionsCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event uploadDataCompletedEventHandler uploadDataCompleted {
            add { CombineHandler(ref uploadDataCompletedHandler, value); }
            remove { RemoveHandler(ref uploadDataCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event finishDataUploadCompletedEventHandler finishDataUploadCompleted {
            add { CombineHandler(ref finishDataUploadCompletedHandler, value); }
            remove { RemoveHandler(ref finishDataUploadCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event isDataUploadCompleteCompletedEventHandler isDataUploadCompleteCompleted {
            add { CombineHandler(ref isDataUploadCompleteCompletedHandler, value); }
            remove { RemoveHandler(ref isDataUploadCompleteCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event getDataUploadStatusCompletedEventHandler getDataUploadStatusCompleted {
            add { CombineHandler(ref getDataUploadStatusCompletedHandler, value); }
            remove { RemoveHandler(ref getDataUploadStatusCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event isJobCompleteCompletedEventHandler isJobCompleteCompleted {
            add { CombineHandler(ref isJobCompleteCompletedHandler, value); }
            remove { RemoveHandler(ref isJobCompleteCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event getJobStatusCompletedEventHandler getJobStatusCompleted {
            add { CombineHandler(ref getJobStatusCompletedHandler, value); }
            remove { RemoveHandler(ref getJobStatusCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event publishDataCompletedEventHandler publishDataCompleted {
            add { CombineHandler(ref publishDataCompletedHandler, value); }
            remove { RemoveHandler(ref publishDataCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event isPublishingCompleteCompletedEventHandler isPublishingCompleteCompleted {
            add { CombineHandler(ref isPublishingCompleteCompletedHandler, value); }
            remove { RemoveHandler(ref isPublishingCompleteCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event getPublishingStatusCompletedEventHandler getPublishingStatusCompleted {
            add { CombineHandler(ref getPublishingStatusCompletedHandler, value); }
            remove { RemoveHandler(ref getPublishingStatusCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event getVariablesForSpaceCompletedEventHandler getVariablesForSpaceCompleted {
            add { CombineHandler(ref getVariablesForSpaceCompletedHandler, value); }
            remove { RemoveHandler(ref getVariablesForSpaceCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event getDirectoryContentsCompletedEventHandler getDirectoryContentsCompleted {
            add { CombineHandler(ref getDirectoryContentsCompletedHandler, value); }
            remove { RemoveHandler(ref getDirectoryContentsCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event getDirectoryPermissionsCompletedEventHandler getDirectoryPermissionsCompleted {
            add { CombineHandler(ref getDirectoryPermissionsCompletedHandler, value); }
            remove { RemoveHandler(ref getDirectoryPermissionsCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event setDirectoryPermissionCompletedEventHandler setDirectoryPermissionCompleted {
            add { CombineHandler(ref setDirectoryPermissionCompletedHandler, value); }
            remove { RemoveHandler(ref setDirectoryPermissionCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event setDirectoryPermissionsCompletedEventHandler setDirectoryPermissionsCompleted {
            // This event has its own field, separate from setDirectoryPermissionCompleted, so a
            // handler subscribed to one is not called for the other.
            add { CombineHandler(ref setDirectoryPermissionsCompletedHandler, value); }
            remove { RemoveHandler(ref setDirectoryPermissionsCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event copyFileOrDirectoryCompletedEventHandler copyFileOrDirectoryCompleted {
            add { CombineHandler(ref copyFileOrDirectoryCompletedHandler, value); }
            remove { RemoveHandler(ref copyFileOrDirectoryCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event copyFileCompletedEventHandler copyFileCompleted {
            // This is kept apart from copyFileOrDirectoryCompleted in the same way; each event has
            // its own handler list.
            add { CombineHandler(ref copyFileCompletedHandler, value); }
            remove { RemoveHandler(ref copyFileCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event deleteFileOrDirectoryCompletedEventHandler deleteFileOrDirectoryCompleted {
            add { CombineHandler(ref deleteFileOrDirectoryCompletedHandler, value); }
            remove { RemoveHandler(ref deleteFileOrDirectoryCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event renameFileOrDirectoryCompletedEventHandler renameFileOrDirectoryCompleted {
            add { CombineHandler(ref renameFileOrDirectoryCompletedHandler, value); }
            remove { RemoveHandler(ref renameFileOrDirectoryCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event createNewDirectoryCompletedEventHandler createNewDirectoryCompleted {
            add { CombineHandler(ref createNewDirectoryCompletedHandler, value); }
            remove { RemoveHandler(ref createNewDirectoryCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event checkAndCreateDirectoryCompletedEventHandler checkAndCreateDirectoryCompleted {
            // Like every accessor above, this one never locks. A handler removed on another thread
            // may still be called if the list was read before that removal landed.
            add { CombineHandler(ref checkAndCreateDirectoryCompletedHandler, value); }
            remove { RemoveHandler(ref checkAndCreateDirectoryCompletedHandler, value); }
        }
    }
}
