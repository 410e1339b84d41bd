// Stand-in for the communication-object part of the platform's WCF service clients: not the maker's
// code. The stand-in clients answer from TorveNor.StandIn.PlatformStore in process, so the channel
// they stand for opens, closes and aborts at once and never faults.
using System;
using System.ServiceModel.Channels;

namespace TorveNor.StandIn
{
    public abstract class StandInServiceClient : CommunicationObject
    {
        protected override TimeSpan DefaultOpenTimeout => TimeSpan.Zero;
        protected override TimeSpan DefaultCloseTimeout => TimeSpan.Zero;
        protected override void OnAbort() { }
        protected override void OnOpen(TimeSpan timeout) { }
        protected override void OnClose(TimeSpan timeout) { }
        protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state) => throw new NotSupportedException();
        protected override void OnEndOpen(IAsyncResult result) => throw new NotSupportedException();
        protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state) => throw new NotSupportedException();
        protected override void OnEndClose(IAsyncResult result) => throw new NotSupportedException();
    }
}
