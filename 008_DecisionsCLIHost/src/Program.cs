using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Decisions.CLI.Host.Implementations;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.Data.ORMapper;
using Decisions.CLI.Host.Interfaces;
using Decisions.CLI.UI.Interfaces;
using Decisions.CLI.Host.Actions.Native;
using System.Diagnostics;
using TorveNor;
using TorveNor.Utilities;
using Decisions.CLI.UI;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Services.ServiceManagement;
using TorveNor.ServiceLayer.Services.Portal;
using TorveNor.Net;
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.Host.Utilities.StartUp;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;

namespace Decisions.CLI.Host
{
    class Program
    {
        private static Log log;
        private static ICommand[] internalCommands;
        private static ICommand[] externalCommands;
        private static TextWriter output;
        private static TextReader input;
        
        public static ICommand[] InternalCommands 
        {
            get
            {
                return internalCommands;
            }
        }
        public static ICommand[] ExternalCommands
        {
            get
            {
                return externalCommands;
            }
        }
        
        [STAThread]
       	static void Main(string[] args)
        {
            // configure the logger
            //
            Log.LogFilePath = Path.Combine(Settings.RepositoryFolder, Settings.GetSettings().LogToFileName);
            Log.LoggingLevel = 0;
            if (Settings.GetSettings().LogInfo)   Log.LoggingLevel |= LogSeverity.Info;
            if (Settings.GetSettings().LogWarn)   Log.LoggingLevel |= LogSeverity.Warn;
            if (Settings.GetSettings().LogFatal)  Log.LoggingLevel |= LogSeverity.Fatal;
            if (Settings.GetSettings().LogError)  Log.LoggingLevel |= LogSeverity.Error;
            if (Settings.GetSettings().LogDebug)  Log.LoggingLevel |= LogSeverity.Debug;

            // get the logger
            //
            try
            {
                log = new Log(typeof(Program).Name);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Error initalizing logging. Make sure no other instance of DecisionsCLIHost.exe is running.");

                System.Console.WriteLine("Details: " + ex.ToString());
                Environment.Exit(1);
            }

            // configure service fetcher service info
            //
            try
            {
                for (int i = 0; i < args.Length; i ++)
                {
                    if (args[i].ToLower() == "-servicefetcher")
                    {
                        if (i + 1 < args.Length)
                        {
                            string serviceFetcherUrl = args[i + 1];
                            if (!Uri.IsWellFormedUriString(serviceFetcherUrl, UriKind.Absolute))
                            {
                                System.Console.WriteLine("uri '{0}' is not a well-formed absolute uri", serviceFetcherUrl);
                                log.LogError(null, string.Format("uri '{0}' is not a well-formed absolute uri", serviceFetcherUrl));
                                Environment.Exit(1);
                            }
                            Uri uri = new Uri(serviceFetcherUrl);
                            if (uri.Scheme != Uri.UriSchemeNetPipe)
                            {
                                System.Console.WriteLine("uri '{0}' is not a NetNamedPipe uri. -servicefetcher is only mean to be used by SHM", serviceFetcherUrl);
                                log.LogError(null, string.Format("uri '{0}' is not a NetNamedPipe uri. -servicefetcher is only mean to be used by SHM", serviceFetcherUrl));
                                Environment.Exit(1);
                            }
                            else
                            {
                                log.LogDebug(null, string.Format("setting NetNamedPipe uri '{0}' as service fetcher uri", serviceFetcherUrl));
                                Settings.GetSettings().defaultProtocol = TorveNor.ServiceLayer.Services.ServiceManagement.BindingType.NetNamedPipe;
                                Settings.GetSettings().defaultServiceFetcherServiceUrl = serviceFetcherUrl;
                            }
                        }
                        List<string> newArgs = new List<string>(args);
                        if (i + 1 < args.Length) newArgs.RemoveAt(i + 1);
                        newArgs.RemoveAt(i);
                        args = newArgs.ToArray();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                log.LogError(null, ex, "error setting up service fetcher uri (-servicefetcher)");
                throw new Exception("error setting up service fetcher uri", ex);
            }

            // init all client facgtory stuffs
            //
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error initializing CLI Host.");
                Console.WriteLine("Error : " + ex.Message);
                Console.WriteLine("Log File: {0}", Log.LogFilePath ?? "");

                if (log.IsErrorEnabled)
                    log.LogError(null, ex, "Error initializing CLI Host");
                try
                {
                    ServiceClientFactory.Shutdown();
                }
                catch (Exception iex)
                {
                    log.LogError(null, iex, "Error shutting down Clients");
                }
                Environment.Exit(1);
            }

            // and start
            try
            {
                Start(args);
            }
            finally
            {
                try
                {
                    ServiceClientFactory.Shutdown();
                }
                catch (Exception ex)
                {
                    log.LogError(null, ex, "Error shutting down Clients");
                }
            }
        }
        private static void Init()
        {
            // configure service client factory
            //
            if (log.IsDebugEnabled)
                log.LogDebug(null, "setting up ServiceClientFactory");

            InitializeServiceClientFactory();

            if (log.IsDebugEnabled)
                log.LogDebug(null, "Initializing.");
            
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyHandling.AssembyResolve);

            string downloadDirectory = ResourceDownloader.GetDownloadDirectory(TorveNor.ServiceLayer.Services.ServiceManagement.InstallType.StandAloneExe);

            log.LogDebug(null, "adding custom directory for assembly loading resolver. Directory : " + downloadDirectory);
            
            TorveNor.Utilities.AssemblyHandling.AddCustomDirectory(downloadDirectory);
            
            TorveNor.Utilities.AssemblyHandling.DoCleanup();
            
            Type[] actionImplementations = InitializeHelper.Initialize();
            
            log.LogDebug(null, "creating external commands");

            List<ICommand> commands = new List<ICommand>();
            
            foreach (Type type in actionImplementations)
            {
                ICommand command;
                try
                {
                    command = (ICommand)Activator.CreateInstance(type);
                }
                catch (Exception)
                {
                    log.LogError(null, string.Format("error creating instance of command '{0}'", type));
                    continue;
                }
                commands.Add(command);
            }
            externalCommands = commands.ToArray();

            DynamicKnownTypes.GetInstance().Initialize(downloadDirectory);
            
        }

        /// <summary>
        /// This method permits to setup the ServiceClientFactory
        /// </summary>
        private static void InitializeServiceClientFactory()
        {
            ServiceClientFactory.Setup(Settings.DefaultServiceFetcherServiceUrl, Settings.DefaultProtocol);

            // go ahead and make an instance
            //
            ServiceClientFactory.GetInstance();
        }
        private static void InitializeCommands()
        {
            internalCommands = new ICommand[] {
                        new InstallService(),
                        new InstallWebLib(),
                        new InstallSLLib(),
                        new InstallWebPage(),
                        new InstallCliLib(),
                        new AddAccount(),
                        new AddPortalSetting(),
                        new AddAccountToGroup(),
                        new RemoveAccount(),
                        new GotoCommand(),
                        new ListCommand(),
                        new LoginCommand(),
                        new ChangePasswordCommand(),
                        new PickCommand(),
                        new SelectedCommand(),
                        new TreeCommand(),
                        new ListEntityTypes(),
                        new RegisterComponent(),
                        new UnregisterComponent(),
                        new ExecuteScript(),
                        new RegisterComponentsAssembly()
                    };
        }

        private static void ConfigureWriter()
        {
            output = Console.Out;
        }
        private static void ConfigureReader()
        {
            input = Console.In;
        }

        public static void Start(String[] args)
        {
            InitializeCommands();
            ConfigureWriter();
            ConfigureReader();

            if (args.Length > 0) // validate params.
            {
                int exitCode = 0;
                try
                {
                    ICommand[] commands = internalCommands.Concat(ExternalCommands).ToArray();
                    ArgumentsCommandLine cmdLine = new ArgumentsCommandLine(commands);
                    cmdLine.Execute(args, input, output);                    
                    output.WriteLine();
                }
                catch (CLIException e)
                {
                    if (log.IsErrorEnabled)
                        log.LogError(null, e);
                    output.WriteLine(e.ToString());
                    Console.WriteLine("Log File: {0}", Log.LogFilePath ?? "");
#if DEBUG
                    Console.WriteLine("Press Enter to close the program.");
                    Console.ReadLine();
#endif
                    exitCode = 1;
                }
                catch (Exception e)
                {
                    if (log.IsErrorEnabled)
                        log.LogError(null, e);
                    output.WriteLine(e.ToString());
                    Console.WriteLine("Log File: {0}", Log.LogFilePath ?? "");
#if DEBUG
                    Console.WriteLine("Press Enter to close the program.");
                    Console.ReadLine();
#endif
                    exitCode = 1;
                }
                finally
                {
                    try
                    {
                        ServiceClientFactory.Shutdown();
                    }
                    catch (Exception e)
                    {
                        log.LogError(null, e, "Error shutting down Clients");
                    }
                    Environment.Exit(exitCode); 
                }
            }
            else // interactive commandline
            {
                ICommand[] commands = internalCommands.Concat(ExternalCommands).ToArray();
                ICommandLine cmdLine = new CustomCommandLine(commands);
                UIHelper.InitializeDefaultCommandLine(cmdLine);

                string statement = null;
                do
                {
                    output.Write("{0}>", Global.CurrentCommandLine.Prompt);

                    statement = input.ReadLine();
                    if (statement == null)
                    {
                        if (log.IsDebugEnabled)
                            log.LogDebug(null, "end of characters stream");
                    }
                    else
                    {
                        try
                        {
                            output.WriteLine();
                            Global.CurrentCommandLine.Execute(statement, input, output);
                            output.WriteLine();
                        }
                        catch (InvalidSyntaxException e)
                        {
                            log.LogError(null, e, string.Format("invalid syntax on line '{0}'", statement));

                            UIHelper.ShowErrorMessage("Invalid syntax.", output);
                            output.WriteLine();                            
                        }
                        catch (Exception e)
                        {
                            if (log.IsErrorEnabled)
                                log.LogError(null, e, "Error executing line " + statement);

                            UIHelper.ShowErrorMessage(e, output);
                            output.WriteLine();
                        }
                    }
                } while (statement != null);
            }
        }

    }

}
