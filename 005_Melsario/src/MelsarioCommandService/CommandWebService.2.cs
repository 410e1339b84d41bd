namespace Melsario.MelsarioCommandService {
    using System;
    using System.Threading;
    using System.Web.Services.Protocols;

    public partial class CommandWebService : SoapHttpClientProtocol {

        /// <summary>
        /// Lock-free subscribe: combines the handler into the backing delegate and publishes it
        /// only if the field still holds the value it was read from, retrying otherwise so
        /// concurrent add or remove calls never lose a handler.
        /// </summary>
        private static void AddEventHandler<T>(ref T field, T value) where T : class {
            // T is always a delegate type at the call sites; the class constraint is what allows
            // Interlocked.CompareExchange on a generic field, and the casts through object bridge
            // T to Delegate.
            T current = field;
            T original;
            do {
                original = current;
                // Delegate.Combine returns a new delegate and leaves original untouched, which is
                // what lets a failed exchange be retried without undoing anything. Combining with
                // a null value yields original, so adding null leaves the list as it was.
                T combined = (T)(object)Delegate.Combine((Delegate)(object)original, (Delegate)(object)value);
                // CompareExchange returns the value it found; if that differs from original
                // another thread changed the field in between, so the loop recombines against that
                // newer value.
                current = Interlocked.CompareExchange(ref field, combined, original);
            } while (current != original);
        }

        /// <summary>
        /// Unsubscribe counterpart of AddEventHandler with the same retry rule. Removing a handler
        /// that is not subscribed leaves the field unchanged, and removing the last one sets the
        /// field to null.
        /// </summary>
        private static void RemoveEventHandler<T>(ref T field, T value) where T : class {
            T current = field;
            T original;
            do {
                original = current;
                // Delegate.Remove drops only the last occurrence of value, so a handler added
                // twice needs two removes.
                T reduced = (T)(object)Delegate.Remove((Delegate)(object)original, (Delegate)(object)value);
                current = Interlocked.CompareExchange(ref field, reduced, original);
            } while (current != original);
        }

        /// <summary>
        /// Every completion event below follows the same pattern: the accessors route through the
        /// atomic helpers on its own backing field, so handlers may be attached or detached from
        /// any thread while asynchronous calls are in flight.
        /// </summary>
        public event listGroupsInSpaceCompletedEventHandler listGroupsInSpaceCompleted {
            add { AddEventHandler(ref q, value); }
            remove { RemoveEventHandler(ref q, value); }
        }

        public event listGroupAclsInSpaceCompletedEventHandler listGroupAclsInSpaceCompleted {
            add { AddEventHandler(ref r, value); }
            remove { RemoveEventHandler(ref r, value); }
        }

        public event addAclToGroupInSpaceCompletedEventHandler addAclToGroupInSpaceCompleted {
            add { AddEventHandler(ref s, value); }
            remove { RemoveEventHandler(ref s, value); }
        }

        public event removeAclFromGroupInSpaceCompletedEventHandler removeAclFromGroupInSpaceCompleted {
            add { AddEventHandler(ref t, value); }
            remove { RemoveEventHandler(ref t, value); }
        }

        public event addUserToGroupInSpaceCompletedEventHandler addUserToGroupInSpaceCompleted {
            add { AddEventHandler(ref u, value); }
            remove { RemoveEventHandler(ref u, value); }
        }

        public event removeUserFromGroupInSpaceCompletedEventHandler removeUserFromGroupInSpaceCompleted {
            add { AddEventHandler(ref v, value); }
            remove { RemoveEventHandler(ref v, value); }
        }

        public event listUsersInGroupInSpaceCompletedEventHandler listUsersInGroupInSpaceCompleted {
            add { AddEventHandler(ref w, value); }
            remove { RemoveEventHandler(ref w, value); }
        }

        public event listUserGroupMembershipCompletedEventHandler listUserGroupMembershipCompleted {
            add { AddEventHandler(ref x, value); }
            remove { RemoveEventHandler(ref x, value); }
        }

        public event listProxyUsersCompletedEventHandler listProxyUsersCompleted {
            add { AddEventHandler(ref y, value); }
            remove { RemoveEventHandler(ref y, value); }
        }

        public event listOpenIDsCompletedEventHandler listOpenIDsCompleted {
            add { AddEventHandler(ref z, value); }
            remove { RemoveEventHandler(ref z, value); }
        }

        public event addOpenIDCompletedEventHandler addOpenIDCompleted {
            add { AddEventHandler(ref aa, value); }
            remove { RemoveEventHandler(ref aa, value); }
        }

        public event removeOpenIDCompletedEventHandler removeOpenIDCompleted {
            add { AddEventHandler(ref ab, value); }
            remove { RemoveEventHandler(ref ab, value); }
        }

        public event setUserDefaultSpaceCompletedEventHandler setUserDefaultSpaceCompleted {
            add { AddEventHandler(ref ac, value); }
            remove { RemoveEventHandler(ref ac, value); }
        }

        public event listReleasesCompletedEventHandler listReleasesCompleted {
            add { AddEventHandler(ref ad, value); }
            remove { RemoveEventHandler(ref ad, value); }
        }

        public event getUserReleaseCompletedEventHandler getUserReleaseCompleted {
            add { AddEventHandler(ref ae, value); }
            remove { RemoveEventHandler(ref ae, value); }
        }

        public event setUserReleaseCompletedEventHandler setUserReleaseCompleted {
            add { AddEventHandler(ref af, value); }
            remove { RemoveEventHandler(ref af, value); }
        }

        public event enableUserCompletedEventHandler enableUserCompleted {
            add { AddEventHandler(ref ag, value); }
            remove { RemoveEventHandler(ref ag, value); }
        }

        public event unlockUserCompletedEventHandler unlockUserCompleted {
            add { AddEventHandler(ref ah, value); }
            remove { RemoveEventHandler(ref ah, value); }
        }

        public event deleteUserCompletedEventHandler deleteUserCompleted {
            add { AddEventHandler(ref ai, value); }
            remove { RemoveEventHandler(ref ai, value); }
        }

        public event enableAccountCompletedEventHandler enableAccountCompleted {
            add { AddEventHandler(ref aj, value); }
            remove { RemoveEventHandler(ref aj, value); }
        }

        public event addProxyUserCompletedEventHandler addProxyUserCompleted {
            add { AddEventHandler(ref ak, value); }
            remove { RemoveEventHandler(ref ak, value); }
        }

        public event removeProxyUserCompletedEventHandler removeProxyUserCompleted {
            add { AddEventHandler(ref al, value); }
            remove { RemoveEventHandler(ref al, value); }
        }

        public event listCreatedUsersCompletedEventHandler listCreatedUsersCompleted {
            add { AddEventHandler(ref am, value); }
            remove { RemoveEventHandler(ref am, value); }
        }

        public event listManagedUsersCompletedEventHandler listManagedUsersCompleted {
            add { AddEventHandler(ref an, value); }
            remove { RemoveEventHandler(ref an, value); }
        }

        public event listAllowedIpsCompletedEventHandler listAllowedIpsCompleted {
            add { AddEventHandler(ref ao, value); }
            remove { RemoveEventHandler(ref ao, value); }
        }

        public event addAllowedIpCompletedEventHandler addAllowedIpCompleted {
            add { AddEventHandler(ref ap, value); }
            remove { RemoveEventHandler(ref ap, value); }
        }

        public event removeAllowedIpCompletedEventHandler removeAllowedIpCompleted {
            add { AddEventHandler(ref aq, value); }
            remove { RemoveEventHandler(ref aq, value); }
        }

        public event listAllowedIPAddrsForAccountCompletedEventHandler listAllowedIPAddrsForAccountCompleted {
            add { AddEventHandler(ref ar, value); }
            remove { RemoveEventHandler(ref ar, value); }
        }
    }
}
