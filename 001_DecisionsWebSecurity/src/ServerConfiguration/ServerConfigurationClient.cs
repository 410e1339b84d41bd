/*
 * Fetches the ServerConfiguration from the local Decisions server over WCF and keeps it in a
 * static field for the AppDomain's lifetime. GetServerConfiguration returns the cached value when
 * present. Otherwise, under a lock, it opens a channel from a lazily built factory, calls
 * GetConfiguration, then closes or aborts the channel before returning the result.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Configuration;

namespace Decisions.Web.Security.ServerConfiguration {
	public class ServerConfigurationClient
	{
		private static object serverConfigLock = new object();

		/// <summary>
		/// Built once and reused, so its binding follows whatever address was configured on first
		/// use.
		/// </summary>
		private static IChannelFactory<IServerConfigurationService> factory;

		/// <summary>
		/// Will cache configuration for entire AppDomain lifetime
		/// </summary>
		private static ServerConfiguration serverConfig = null;

		/// <summary>
		/// The app setting that points the client at another address; an http address is reached
		/// over BasicHttpBinding. The named pipe is the default.
		/// </summary>
		public const string AddressSetting = "ServerConfigurationAddress";

		private static string Address
		{
			get { return ConfigurationManager.AppSettings[AddressSetting] ?? "net.pipe://localhost/decisions/ServiceConfiguration"; }
		}

		public static ServerConfiguration GetServerConfiguration() {
			return GetServerConfiguration(false);
		}

		public static ServerConfiguration GetServerConfiguration(bool ignoreCache)
		{
			// Lock-free fast path. With ignoreCache set, a fresh fetch replaces the shared value
			// for every caller.
			if (!ignoreCache && serverConfig != null)
				return serverConfig;
			lock (serverConfigLock)
			{
				if (ignoreCache)
					serverConfig = null;

				// Checked again inside the lock so that threads which waited behind a fetch reuse
				// its result instead of calling the service again.
				if (serverConfig == null)
				{
					IServerConfigurationService s = GetFactory().CreateChannel(new EndpointAddress(Address));

					try
					{
						serverConfig = s.GetConfiguration();
					}
					catch (EndpointNotFoundException e)
					{
						throw new Exception("local decisions server is down", e);
					}
					finally
					{
						ICommunicationObject channel = (ICommunicationObject)s;
						// A faulted channel cannot be closed gracefully, so it is aborted. Errors
						// from either cleanup path are swallowed so they do not replace the call's
						// own outcome.
						if (channel.State == CommunicationState.Faulted)
						{
							try
							{
								channel.Abort();
							}
							catch (Exception)
							{
							}
						}
						else
						{
							try
							{
								channel.Close(TimeSpan.FromSeconds(5));
							}
							catch (Exception)
							{
							}
						}
					}

					// A null reply leaves serverConfig null, so the next call tries the service
					// again.
					if (serverConfig == null)
						throw new Exception("GetConfiguration api returned null");
				}

			}
			return serverConfig;
		}


		private static IChannelFactory<IServerConfigurationService> GetFactory()
		{
			// An address starting with http gets BasicHttpBinding. Anything else, including the
			// named-pipe default, gets NetNamedPipeBinding with security mode None.
			if (factory == null)
				factory = new ChannelFactory<IServerConfigurationService>(Address.StartsWith("http")
					? new BasicHttpBinding() : new NetNamedPipeBinding(NetNamedPipeSecurityMode.None));

			return factory;
		}
	}
}
