/*
 * Registers a typed HTTP client for each of a long list of service interfaces, all sharing one
 * base address and one client-credentials token setup. A host calls one of the two
 * RegisterAgApiClient overloads once at startup. The IConfiguration overload reads the settings
 * and forwards them to the main overload. The main overload first makes sure a distributed cache
 * exists, then registers token management, the authorization handler and a 30-second timeout for
 * every factory client, and finally one named client per service. All but one client add a
 * resilience pipeline, either with library defaults or with local overrides for total time and
 * retries. Settings are captured by lambdas and read only when a client or token is first built,
 * so bad values fail at first use, not at registration.
 */
using Api.Ag.Client.Handler;
using Api.Ag.Client.Services;
using Api.Ag.Client.Services.Etiketten;
using Api.Ag.Client.Services.Konfigurator.Cache;
using Api.Ag.Client.Services.Konfigurator.Calculation;
using Api.Ag.Client.Services.Konfigurator.CustomerDoc;
using Api.Ag.Client.Services.Konfigurator.FassungenMetallBlacklist;
using Api.Ag.Client.Services.Konfigurator.FassungOberflaechenBlacklist;
using Api.Ag.Client.Services.Konfigurator.Fassungen;
using Api.Ag.Client.Services.Konfigurator.Kerben;
using Api.Ag.Client.Services.Konfigurator.Kunden;
using Api.Ag.Client.Services.Konfigurator.Memoires;
using Api.Ag.Client.Services.Konfigurator.Metalle;
using Api.Ag.Client.Services.Konfigurator.Offer;
using Api.Ag.Client.Services.Konfigurator.Oberflaechen;
using Api.Ag.Client.Services.Konfigurator.OberflaecheProfilformBlacklist;
using Api.Ag.Client.Services.Konfigurator.Order;
using Api.Ag.Client.Services.Konfigurator.PreisInfo;
using Api.Ag.Client.Services.Konfigurator.Profile;
using Api.Ag.Client.Services.Konfigurator.Profilformen;
using Api.Ag.Client.Services.Konfigurator.Statistik;
using Api.Ag.Client.Services.Konfigurator.Steine;
using Api.Ag.Client.Services.Konfigurator.Sternenhimmel;
using Api.Ag.Client.Services.Konfigurator.SubKunden;
using Api.Ag.Client.Services.Konfigurator.TechInfo;
using Api.Ag.Client.Services.KonfiguratorV3;
using Api.Ag.Client.Services.Modifikator;
using Api.Ag.Client.Services.Portal;
using Api.Ag.Client.Services.Preisliste;
using Api.Ag.Client.Services.Stammdaten.ArtikelZusatz;
using Api.Ag.Client.Services.Stammdaten.Artikelbeschreibung;
using Api.Ag.Client.Services.Stammdaten.Artikel;
using Api.Ag.Client.Services.Stammdaten.Artikelgruppen;
using Api.Ag.Client.Services.Stammdaten.CalculationData;
using Api.Ag.Client.Services.Stammdaten.DebitorConfig;
using Api.Ag.Client.Services.Stammdaten.DebitorenListen;
using Api.Ag.Client.Services.Stammdaten.Debitoren;
using Api.Ag.Client.Services.Stammdaten.Farben;
using Api.Ag.Client.Services.Stammdaten.Farbzuschlaege;
using Api.Ag.Client.Services.Stammdaten.Feingehalt;
using Api.Ag.Client.Services.Stammdaten.Gravurpreise;
using Api.Ag.Client.Services.Stammdaten.Kundenumsatz;
using Api.Ag.Client.Services.Stammdaten.Laender;
using Api.Ag.Client.Services.Stammdaten.Metall;
using Api.Ag.Client.Services.Stammdaten.Preise;
using Api.Ag.Client.Services.Stammdaten.Stuecklisten;
using Api.Ag.Client.Services.Stammdaten.Vertreter;
using Api.Ag.Client.Services.Stammdaten.Waehrungen;
using Api.Ag.Client.Services.Usysteme;
using Api.Ag.Client.Services.Video;
using Api.Ag.Client.Settings;
using Duende.AccessTokenManagement;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Http;
using Microsoft.Extensions.Http.Resilience;
using Polly;
using System;
using System.Linq;
using System.Net.Http;

namespace Api.Ag.Client.Extensions
{
    /// <summary>
    /// Static holder for the registration extensions. It keeps no state apart from the pool
    /// lifetime constant. Calling RegisterAgApiClient twice on one collection repeats every
    /// registration, so the configure actions of each named client stack and run twice.
    /// </summary>
    public static class ServiceExtensions
    {
        /// <summary>
        /// Minutes a pooled socket connection may live before SocketsHttpHandler stops reusing it
        /// and opens a new one, which lets DNS changes of the service host take effect. A
        /// connection opened at minute 0 is not handed to requests after minute 5. Many clients
        /// below use this value, but others set a literal 10 minutes, so changing the constant does
        /// not reach them.
        /// </summary>
        private const int PoolConnectionLifetime = 5;
        /// <summary>
        /// Main overload, returning the same collection for chaining. Nothing is contacted here.
        /// Token client options, the Uri objects and the handler chains are all built lazily by the
        /// options system and the HTTP client factory. A null settings object, a missing ServiceUrl
        /// or a missing TokenEndpoint therefore throws only when a client or token is first
        /// requested. The lambdas keep a reference to serviceOptions and authOptions and read their
        /// properties at build time, so changes made to these objects after this call still take
        /// effect.
        /// </summary>
        public static IServiceCollection RegisterAgApiClient(this IServiceCollection services, ServiceSettings serviceOptions, AuthSettings authOptions)
        {
            // Compares by exact service type against registrations present at this moment only. A
            // cache the host registers after this call is not seen here. For single resolution the
            // container returns the last registration of a service type, so such a later cache
            // would win over the memory one.
            if (!services.Any(x => x.ServiceType == typeof(Microsoft.Extensions.Caching.Distributed.IDistributedCache)))
            {
                // Falls back to the in-process memory implementation. Its entries live only in
                // this process, are lost on restart, and are not shared between several running
                // instances of the host.
                services.AddDistributedMemoryCache();
            }

            // Client-credentials token management from Duende.AccessTokenManagement. The
            // credentials are stored under the client name ApiAg, and any token request for them
            // has to use that same name.
            services.AddClientCredentialsTokenManagement()
                .AddClient("ApiAg", client =>
                {
                    // Runs inside an options configure delegate, so authOptions is read when the
                    // ApiAg client options are first resolved, not during registration. The
                    // single-argument Uri constructor needs an absolute URI: a null value throws
                    // ArgumentNullException and a relative string throws UriFormatException at
                    // that moment.
                    client.TokenEndpoint = new Uri(authOptions.TokenEndpoint);
                    // The three Parse calls turn the raw configuration strings into the library's
                    // typed values. They run at the same lazy point as the endpoint above, so any
                    // value they reject shows up on the first token request, not at startup.
                    client.ClientId = ClientId.Parse(authOptions.ClientId);
                    client.ClientSecret = ClientSecret.Parse(authOptions.ClientSecret);
                    client.Scope = Scope.Parse(authOptions.Scopes);
                });

            // Registered as transient because the HTTP client factory asks for a new delegating
            // handler instance each time it builds a handler chain. A DelegatingHandler gets its
            // InnerHandler once and cannot be shared between chains, so a singleton here would
            // fail on the second chain.
            services.AddTransient<ApiAgAuthorizationMessageHandler>();

            // ConfigureAll applies to every named HttpClientFactoryOptions instance. That covers
            // the clients registered below and also any other factory client in the same
            // container, even one registered by unrelated code.
            services.ConfigureAll<HttpClientFactoryOptions>(options =>
            {
                options.HttpClientActions.Add(client =>
                {
                    // Sets the HttpClient-level timeout on each created instance. When it runs
                    // out, the pending call is canceled and the caller sees a
                    // TaskCanceledException that wraps a TimeoutException.
                    client.Timeout = TimeSpan.FromSeconds(30);
                });
            });

            // Template for the blocks that follow. IEtikettenService is registered as a transient
            // typed client, resolved as EtikettenService with the HttpClient named
            // "IEtikettenService". The chain then sets headers and base address, adds the
            // authorization handler, supplies a SocketsHttpHandler as primary handler and appends
            // the resilience pipeline. Handlers added earlier sit outermost, so the pipeline's
            // retries run inside the authorization handler and resend the request as it left that
            // handler.
            services.AddHttpClient<IEtikettenService, EtikettenService>(nameof(IEtikettenService), (serviceProvider, httpClient) =>
            {
                // Runs on every HttpClient creation against a fresh header collection, so each
                // instance carries the value once. HttpHeaders.Add validates the value against
                // header syntax and would throw for an invalid product token.
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                // The factory calls this delegate each time it builds a new handler chain, by
                // default every two minutes of handler lifetime. The connection lifetime set here
                // is separate from that rotation and limits how long any single pooled connection
                // is reused within one handler.
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // The parameterless AddStandardResilienceHandler at the end of this chain uses the
            // library defaults: a 30-second total budget, a 10-second attempt timeout, three
            // retries with exponential backoff from 2 seconds plus jitter, a circuit breaker and a
            // rate limiter. Before jitter, the retry delays are about 2 s, 4 s and 8 s.
            services.AddHttpClient<IEtikettenConfigService, EtikettenConfigService>(nameof(IEtikettenConfigService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Same shape as the Etiketten clients. The name comes from nameof, so renaming
            // IPortalService also renames the factory client, and anything resolving it by name
            // string must change with it.
            services.AddHttpClient<IPortalService, PortalService>(nameof(IPortalService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Default resilience profile with the 5-minute connection lifetime. The client name is
            // the interface's simple name, "IPreislistenSteinService".
            services.AddHttpClient<IPreislistenSteinService, PreislistenSteinService>(nameof(IPreislistenSteinService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Another default-profile client. Only the typed client is used for injection, so the
            // name "IPhotokartenVerwaltungService" matters only to code that asks the factory for
            // a named client.
            services.AddHttpClient<IPhotokartenVerwaltungService, PhotokartenVerwaltungService>(nameof(IPhotokartenVerwaltungService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Default-profile client for IPreislistenService. It shares the global 30-second
            // HttpClient timeout set above.
            services.AddHttpClient<IPreislistenService, PreislistenService>(nameof(IPreislistenService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Named with a fixed string instead of nameof, so code that resolves the client by
            // name must use exactly ag_filterservice. This client replaces parts of the standard
            // pipeline further down, and the remaining strategies keep their defaults.
            services.AddHttpClient<IFilterService, FilterService>("ag_filterservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler(cfg => // Lokale Überschreibungen für relevante Parameter.
            {
                // The attempt timeout is not set, so each single try still ends after the default
                // 10 seconds. Within the 40-second total budget, six tries (one plus five retries)
                // can only all run if the earlier ones fail quickly.
                cfg.TotalRequestTimeout = new HttpTimeoutStrategyOptions { Timeout = TimeSpan.FromSeconds(40) }; // Allgemeines Timeout für den Endpunkt (nicht pro Versuch).
                // Replaces the whole retry options object. ShouldHandle therefore comes from a
                // fresh HttpRetryStrategyOptions, which treats HttpRequestException, timeouts and
                // transient status codes such as 5xx, 408 and 429 as retryable. Before jitter, the
                // delays grow as 0.5, 1, 2, 4 and 8 seconds, 15.5 seconds in total.
                cfg.Retry = new HttpRetryStrategyOptions
                {
                    UseJitter = true,
                    MaxRetryAttempts = 5,
                    BackoffType = DelayBackoffType.Exponential,
                    Delay = TimeSpan.FromMilliseconds(500)
                };
            });


            // Start of the V3 group. Each client from here through the whitelist client repeats
            // the same overrides: a 40-second total budget and five retries from a 500 ms
            // exponential base. A change to one of them has to be repeated in the others to keep
            // them alike.
            services.AddHttpClient<IV3ConfigService, V3ConfigService>("ag_v3configservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler(cfg => // Lokale Überschreibungen für relevante Parameter.
            {
                // Same 40-second total budget as the filter client. The per-attempt default of 10
                // seconds still applies inside it.
                cfg.TotalRequestTimeout = new HttpTimeoutStrategyOptions { Timeout = TimeSpan.FromSeconds(40) }; // Allgemeines Timeout für den Endpunkt (nicht pro Versuch).
                // Five retries with 500 ms exponential backoff and jitter, the same shape as the
                // filter client's retry options.
                cfg.Retry = new HttpRetryStrategyOptions
                {
                    UseJitter = true,
                    MaxRetryAttempts = 5,
                    BackoffType = DelayBackoffType.Exponential,
                    Delay = TimeSpan.FromMilliseconds(500)
                };
            });


            // V3 client, fixed name ag_v3juwelierservice, with the same retry and timeout
            // overrides as the other V3 clients.
            services.AddHttpClient<IV3JuwelierService, V3JuwelierService>("ag_v3juwelierservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler(cfg => // Lokale Überschreibungen für relevante Parameter.
            {
                // The 40-second budget covers the rate limiter queue, all attempts and the retry
                // delays together.
                cfg.TotalRequestTimeout = new HttpTimeoutStrategyOptions { Timeout = TimeSpan.FromSeconds(40) }; // Allgemeines Timeout für den Endpunkt (nicht pro Versuch).
                cfg.Retry = new HttpRetryStrategyOptions
                {
                    UseJitter = true,
                    MaxRetryAttempts = 5,
                    BackoffType = DelayBackoffType.Exponential,
                    Delay = TimeSpan.FromMilliseconds(500)
                };
            });

            // V3 client for IV3MetallService. It has no name clash with the two other metal
            // services, because its name string differs from both of theirs.
            services.AddHttpClient<IV3MetallService, V3MetallService>("ag_v3metallservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler(cfg => // Lokale Überschreibungen für relevante Parameter.
            {
                // Same total-timeout override. Without it, this client would fall back to the
                // 30-second default.
                cfg.TotalRequestTimeout = new HttpTimeoutStrategyOptions { Timeout = TimeSpan.FromSeconds(40) }; // Allgemeines Timeout für den Endpunkt (nicht pro Versuch).
                cfg.Retry = new HttpRetryStrategyOptions
                {
                    UseJitter = true,
                    MaxRetryAttempts = 5,
                    BackoffType = DelayBackoffType.Exponential,
                    Delay = TimeSpan.FromMilliseconds(500)
                };
            });

            // V3 client for IV3MetallPreisService, configured exactly like the other V3 clients.
            services.AddHttpClient<IV3MetallPreisService, V3MetallPreisService>("ag_v3metallpreisservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler(cfg => // Lokale Überschreibungen für relevante Parameter.
            {
                // Override identical to the V3 siblings.
                cfg.TotalRequestTimeout = new HttpTimeoutStrategyOptions { Timeout = TimeSpan.FromSeconds(40) }; // Allgemeines Timeout für den Endpunkt (nicht pro Versuch).
                cfg.Retry = new HttpRetryStrategyOptions
                {
                    UseJitter = true,
                    MaxRetryAttempts = 5,
                    BackoffType = DelayBackoffType.Exponential,
                    Delay = TimeSpan.FromMilliseconds(500)
                };
            });

            // V3 client for IV3ProfilService, named ag_v3profilservice, with the common V3
            // overrides.
            services.AddHttpClient<IV3ProfilService, V3ProfilService>("ag_v3profilservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler(cfg => // Lokale Überschreibungen für relevante Parameter.
            {
                // The 40-second total budget is the outermost bound inside the pipeline.
                cfg.TotalRequestTimeout = new HttpTimeoutStrategyOptions { Timeout = TimeSpan.FromSeconds(40) }; // Allgemeines Timeout für den Endpunkt (nicht pro Versuch).
                cfg.Retry = new HttpRetryStrategyOptions
                {
                    UseJitter = true,
                    MaxRetryAttempts = 5,
                    BackoffType = DelayBackoffType.Exponential,
                    Delay = TimeSpan.FromMilliseconds(500)
                };
            });

            // V3 client for IV3SteinService. Note that the Konfigurator stone service registered
            // further down is a separate client named ag_konfi_steinservice.
            services.AddHttpClient<IV3SteinService, V3SteinService>("ag_v3steinservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler(cfg => // Lokale Überschreibungen für relevante Parameter.
            {
                // Same 40-second override as the other V3 clients.
                cfg.TotalRequestTimeout = new HttpTimeoutStrategyOptions { Timeout = TimeSpan.FromSeconds(40) }; // Allgemeines Timeout für den Endpunkt (nicht pro Versuch).
                cfg.Retry = new HttpRetryStrategyOptions
                {
                    UseJitter = true,
                    MaxRetryAttempts = 5,
                    BackoffType = DelayBackoffType.Exponential,
                    Delay = TimeSpan.FromMilliseconds(500)
                };
            });

            // V3 client for IV3SteinTypService with the common overrides.
            services.AddHttpClient<IV3SteinTypService, V3SteinTypService>("ag_v3steintypservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler(cfg => // Lokale Überschreibungen für relevante Parameter.
            {
                // The timeout override matches the V3 group.
                cfg.TotalRequestTimeout = new HttpTimeoutStrategyOptions { Timeout = TimeSpan.FromSeconds(40) }; // Allgemeines Timeout für den Endpunkt (nicht pro Versuch).
                cfg.Retry = new HttpRetryStrategyOptions
                {
                    UseJitter = true,
                    MaxRetryAttempts = 5,
                    BackoffType = DelayBackoffType.Exponential,
                    Delay = TimeSpan.FromMilliseconds(500)
                };
            });

            // Last client of the V3 override group. After it, the Stammdaten clients return to the
            // parameterless default pipeline.
            services.AddHttpClient<IV3WhitelistService, V3WhitelistService>("ag_v3whitelistservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler(cfg => // Lokale Überschreibungen für relevante Parameter.
            {
                // Same 40-second budget as the rest of the V3 group.
                cfg.TotalRequestTimeout = new HttpTimeoutStrategyOptions { Timeout = TimeSpan.FromSeconds(40) }; // Allgemeines Timeout für den Endpunkt (nicht pro Versuch).
                cfg.Retry = new HttpRetryStrategyOptions
                {
                    UseJitter = true,
                    MaxRetryAttempts = 5,
                    BackoffType = DelayBackoffType.Exponential,
                    Delay = TimeSpan.FromMilliseconds(500)
                };
            });

            // Default-profile client for IFeingehaltService, named by nameof.
            services.AddHttpClient<IFeingehaltService, FeingehaltService>(nameof(IFeingehaltService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Default-profile client for IFarbzuschlagService with the shared 5-minute connection
            // lifetime.
            services.AddHttpClient<IFarbzuschlagService, FarbzuschlagService>(nameof(IFarbzuschlagService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Default-profile client for IFarbenService.
            services.AddHttpClient<IFarbenService, FarbenService>(nameof(IFarbenService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Default-profile client for IDebitorenListenService, named "IDebitorenListenService".
            services.AddHttpClient<IDebitorenListenService, DebitorenListenService>(nameof(IDebitorenListenService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Unlike its neighbours, this chain ends after the primary handler and has no
            // AddStandardResilienceHandler. A failed request is passed to the caller without retry
            // or circuit breaking, and only the global 30-second HttpClient timeout bounds the
            // call.
            services.AddHttpClient<IDebitorenService, DebitorenService>("ag_debitorenservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            });

            // Default-profile client for IDebitorenConfigService. The resilience pipeline is
            // present here, unlike in the debtor client above.
            services.AddHttpClient<IDebitorenConfigService, DebitorenConfigService>(nameof(IDebitorenConfigService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Default-profile client for IArtikelZusatzService.
            services.AddHttpClient<IArtikelZusatzService, ArtikelZusatzService>(nameof(IArtikelZusatzService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Default-profile client for IArtikelgruppenService.
            services.AddHttpClient<IArtikelgruppenService, ArtikelgruppenService>(nameof(IArtikelgruppenService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Default-profile client for IArtikelBeschreibungService.
            services.AddHttpClient<IArtikelBeschreibungService, ArtikelBeschreibungService>(nameof(IArtikelBeschreibungService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // This is the only client that also sets its timeout in its own configure delegate, as
            // well as through the global ConfigureAll action.
            services.AddHttpClient<IArtikelService, ArtikelService>(nameof(IArtikelService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
                // Matches the global 30 seconds, so changing the ConfigureAll value alone leaves
                // this client at 30 seconds.
                httpClient.Timeout = TimeSpan.FromSeconds(30);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Default-profile client for ILaenderService.
            services.AddHttpClient<ILaenderService, LaenderService>(nameof(ILaenderService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Written with full namespaces because two interfaces named IMetallService are in
            // scope. nameof on the qualified name still yields only the simple name, so this
            // client is named "IMetallService", while the Konfigurator metal service uses
            // ag_konfi_metallservice.
            services.AddHttpClient<Services.Stammdaten.Metall.IMetallService, Services.Stammdaten.Metall.MetallService>(nameof(Services.Stammdaten.Metall.IMetallService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Price client with the same retry and total-timeout overrides as the V3 clients. Its
            // connection lifetime, however, is a literal 10 minutes instead of the shared
            // constant.
            services.AddHttpClient<IPreisService, PreisService>(nameof(IPreisService), (serviceProvider, httpClient) =>
            {

                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                // A literal value, so PoolConnectionLifetime does not govern this client.
                // Connections are reused for up to 10 minutes.
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
            .AddStandardResilienceHandler(cfg =>
            {
                // Gives price requests 40 seconds in total, against the 30-second default of the
                // parameterless pipeline.
                cfg.TotalRequestTimeout = new HttpTimeoutStrategyOptions { Timeout = TimeSpan.FromSeconds(40) };
                // Five retries from a 500 ms exponential base with jitter, matching the override
                // used by the filter and V3 clients.
                cfg.Retry = new HttpRetryStrategyOptions
                {
                    UseJitter = true,
                    MaxRetryAttempts = 5,
                    BackoffType = DelayBackoffType.Exponential,
                    Delay = TimeSpan.FromMilliseconds(500)
                };
            });

            // Default-profile client for IStuecklistenService.
            services.AddHttpClient<IStuecklistenService, StuecklistenService>(nameof(IStuecklistenService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Default-profile client for IVertreterService.
            services.AddHttpClient<IVertreterService, VertreterService>(nameof(IVertreterService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Default-profile client for IWaehrungsService.
            services.AddHttpClient<IWaehrungsService, WaehrungsService>(nameof(IWaehrungsService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Named by string, so a named lookup must use exactly ag_kundenumsatz_service.
            // Otherwise this is the default profile.
            services.AddHttpClient<IKundenUmsatzService, KundenUmsatzService>("ag_kundenumsatz_service", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Default-profile client for IUsystemService. Its siblings below share the same base
            // address but vary in pipeline settings.
            services.AddHttpClient<IUsystemService, UsystemService>(nameof(IUsystemService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Default-profile client for IUsystemTextbausteineService.
            services.AddHttpClient<IUsystemTextbausteineService, UsystemTextbausteineService>(nameof(IUsystemTextbausteineService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Default-profile client for IGravurpreisService. The chain is written on fewer lines
            // but contains the same steps.
            services.AddHttpClient<IGravurpreisService, GravurpreisService>(nameof(IGravurpreisService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            }).AddStandardResilienceHandler();

            // Default-profile client for IUsystemDataService.
            services.AddHttpClient<IUsystemDataService, UsystemDataService>(nameof(IUsystemDataService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // Document client with the longest budget in this method. Its pipeline allows up to 5
            // minutes in total and 2 minutes per attempt, and it retries only once.
            services.AddHttpClient<IUsystemDocumentService, UsystemDocumentService>(nameof(IUsystemDocumentService), (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                // 10-minute connection lifetime, a literal like the price client's.
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
            .AddStandardResilienceHandler(cfg => // Lokale Überschreibungen für relevante Parameter.
            {
                // ← überschreibt Standard-Version (dort ist TotalRequestTimeout=30s)
                cfg.TotalRequestTimeout = new HttpTimeoutStrategyOptions { Timeout = TimeSpan.FromMinutes(5) };

                // Raises the per-attempt limit from the 10-second default to 2 minutes. The
                // options validation requires the attempt timeout to stay below the total request
                // timeout, and 2 minutes is below 5 minutes.
                cfg.AttemptTimeout = new HttpTimeoutStrategyOptions { Timeout = TimeSpan.FromMinutes(2) };

                // The options validation also requires the circuit breaker's sampling duration to
                // be at least twice the attempt timeout. Five minutes meets that for the 2-minute
                // attempts, since 2 × 2 = 4. With the 30-second default, validation would fail.
                cfg.CircuitBreaker.SamplingDuration = TimeSpan.FromMinutes(5); // optional, wenn zu flappig
                // One retry means at most two attempts. In the pipeline, that is 2 × 2 minutes
                // plus a roughly 0.5-second delay, about 4 minutes 0.5 seconds, which fits the
                // 5-minute total.
                cfg.Retry = new HttpRetryStrategyOptions
                {
                    UseJitter = true,
                    MaxRetryAttempts = 1,
                    BackoffType = DelayBackoffType.Exponential,
                    Delay = TimeSpan.FromMilliseconds(500)
                };
            });

            // Turnover client with the 40-second, five-retry override, but with the 10-minute
            // literal connection lifetime instead of the constant.
            services.AddHttpClient<IUsystemUmsatzService, UsystemUmsatzService>("ag_usystemumsatzservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
            .AddStandardResilienceHandler(cfg => // Lokale Überschreibungen für relevante Parameter.
            {
                // Same total-budget override as the V3 and price clients.
                cfg.TotalRequestTimeout = new HttpTimeoutStrategyOptions { Timeout = TimeSpan.FromSeconds(40) }; // Allgemeines Timeout für den Endpunkt (nicht pro Versuch).
                cfg.Retry = new HttpRetryStrategyOptions
                {
                    UseJitter = true,
                    MaxRetryAttempts = 5,
                    BackoffType = DelayBackoffType.Exponential,
                    Delay = TimeSpan.FromMilliseconds(500)
                };
            });

            // Named ag_modifikator. It uses the default pipeline with the 10-minute connection
            // lifetime.
            services.AddHttpClient<IModifikatorService, ModifikatorService>("ag_modifikator", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
            .AddStandardResilienceHandler();

            // The only client whose User-Agent comes from configuration: it sends
            // ServiceSettings.AppName instead of the fixed Api.Ag.Client token. Its value is read
            // when each HttpClient is created, so it has to be valid header syntax at that point.
            services.AddHttpClient<IDsgvoService, DsgvoService>(nameof(IDsgvoService), (serviceProvider, httpClient) =>
            {
                // Because the value is read from serviceOptions at creation time, changes to
                // AppName made after registration still show up here.
                httpClient.DefaultRequestHeaders.Add("User-Agent", serviceOptions.AppName);
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime)
                };
            })
            .AddStandardResilienceHandler();

            // First Konfigurator client. From here to the end, each client uses the parameterless
            // default pipeline, a literal 10-minute connection lifetime and a fixed ag_ name
            // string.
            services.AddHttpClient<ICalculationService, CalculationService>("ag_konfi_calculation", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
            .AddStandardResilienceHandler();

            // This is the only client in the method that checks ServiceUrl for null before
            // building its base address.
            services.AddHttpClient<IKundenService, KundenService>("ag_konfi_kunden", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                // When ServiceUrl is null, BaseAddress stays unset. The service's requests then
                // need absolute URIs, or HttpClient throws InvalidOperationException when it
                // sends.
                if (serviceOptions.ServiceUrl != null)
                    httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
            .AddStandardResilienceHandler();

            // Konfigurator client for ISubKundenService. Unlike the customer client above, it
            // builds its base address without a null check.
            services.AddHttpClient<ISubKundenService, SubKundenService>("ag_konfi_subkunden", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
            .AddStandardResilienceHandler();

            // Konfigurator stone client, separate from the V3 stone client above, with default
            // resilience.
            services.AddHttpClient<ISteinService, SteinService>("ag_konfi_steinservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
            .AddStandardResilienceHandler();

            // The Konfigurator IMetallService, qualified to tell it apart from the Stammdaten
            // interface of the same simple name. The two clients have different names,
            // ag_konfi_metallservice and IMetallService, so their configurations stay apart.
            services.AddHttpClient<Services.Konfigurator.Metalle.IMetallService, Services.Konfigurator.Metalle.MetallService>("ag_konfi_metallservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
                .AddStandardResilienceHandler();

            // Konfigurator client for ITechInfoService with default resilience and 10-minute
            // connections.
            services.AddHttpClient<ITechInfoService, TechInfoService>("ag_konfi_techinfoservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
                .AddStandardResilienceHandler();

            // Konfigurator client for IPreisInfoService. It uses the default 30-second pipeline
            // budget, unlike the 40-second override of the price client.
            services.AddHttpClient<IPreisInfoService, PreisInfoService>("ag_konfi_preisinfoservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
                .AddStandardResilienceHandler();

            // Konfigurator client for IOberflaechenService.
            services.AddHttpClient<IOberflaechenService, OberflaechenService>("ag_konfi_oberflaechenservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
              .AddStandardResilienceHandler();

            // Konfigurator client for IOberflaecheProfilformBlacklistService, named by its own
            // fixed string.
            services.AddHttpClient<IOberflaecheProfilformBlacklistService, OberflaecheProfilformBlacklistService>("ag_konfi_oberflaechenprofilformblacklistservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
              .AddStandardResilienceHandler();

            // Konfigurator client for IKerbenService.
            services.AddHttpClient<IKerbenService, KerbenService>("ag_konfi_kerbenservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
              .AddStandardResilienceHandler();

            // Konfigurator client for IProfilformService.
            services.AddHttpClient<IProfilformService, ProfilformService>("ag_konfi_profilformservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
                .AddStandardResilienceHandler();

            // Konfigurator client for IProfilService, separate from the V3 profile client above.
            services.AddHttpClient<IProfilService, ProfilService>("ag_konfi_profilservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
                .AddStandardResilienceHandler();

            // Konfigurator client for ISternenhimmelService.
            services.AddHttpClient<ISternenhimmelService, SternenhimmelService>("ag_konfi_sternenhimmelservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
                .AddStandardResilienceHandler();

            // Konfigurator client for IMemoireService.
            services.AddHttpClient<IMemoireService, MemoireService>("ag_konfi_memoireservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
                .AddStandardResilienceHandler();

            // Konfigurator client for IFassungsService.
            services.AddHttpClient<IFassungsService, FassungsService>("ag_konfi_fassungsservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
                .AddStandardResilienceHandler();

            // Konfigurator client for IFassungOberflaechenBlacklistService. Any named lookup must
            // use the exact string given here.
            services.AddHttpClient<IFassungOberflaechenBlacklistService, FassungOberflaechenBlacklistService>("ag_konfi_fassungoberflblacklistsservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
                    .AddStandardResilienceHandler();

            // The client name contains a space and is used as it stands. A named lookup has to
            // reproduce the string character for character.
            services.AddHttpClient<IFassungenMetallBlacklistService, FassungenMetallBlacklistService>("ag_konfi_fassungen metalllblacklistsservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
               .AddStandardResilienceHandler();

            // Konfigurator client for IOrderService with the default pipeline, which also retries
            // requests that are not idempotent.
            services.AddHttpClient<IOrderService, OrderService>("ag_konfi_orderservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
                .AddStandardResilienceHandler();

            // Konfigurator client for IOfferService.
            services.AddHttpClient<IOfferService, OfferService>("ag_konfi_offerservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
                .AddStandardResilienceHandler();

            // Konfigurator client for ICustomerDocumentService. Unlike the Usystem document
            // client, it keeps the default 30-second budget and 10-second attempts.
            services.AddHttpClient<ICustomerDocumentService, CustomerDocumentService>("ag_konfi_customerdocumentservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
                .AddStandardResilienceHandler();

            // Konfigurator client for ICacheService. Its requests pass through the same
            // authorization and resilience chain as the others.
            services.AddHttpClient<ICacheService, CacheService>("ag_konfi_cacheservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
                .AddStandardResilienceHandler();

            // Konfigurator client for IProfilImageService with the default pipeline.
            services.AddHttpClient<IProfilImageService, ProfilImageService>("ag_konfi_profilimageservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
                .AddStandardResilienceHandler();

            // Client for IGravurVideoService, named ag_gravur_videoeservice. It uses the default
            // pipeline and the 10-minute connection lifetime.
            services.AddHttpClient<IGravurVideoService, GravurVideoService>("ag_gravur_videoeservice", (serviceProvider, httpClient) =>
            {

                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
              .AddStandardResilienceHandler();

            // Client for ICalculationDataService, distinct from the Konfigurator calculation
            // client named ag_konfi_calculation.
            services.AddHttpClient<ICalculationDataService, CalculationDataService>("ag_calculation_dataservice", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
                .AddStandardResilienceHandler();

            // Last registration, for IStatistikService, with the default pipeline.
            services.AddHttpClient<IStatistikService, StatistikService>("ag_statistic_service", (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Ag.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            })
            .AddHttpMessageHandler<ApiAgAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                return new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                };
            })
                    .AddStandardResilienceHandler();

            // Returns the collection it received, so calls can be chained after the registration.
            return services;
        }

        /// <summary>
        /// Convenience overload that builds both settings objects from configuration and delegates
        /// to the main overload. A missing key makes the indexer return null, and that null only
        /// fails later, when the lambdas in the main overload first read it.
        /// </summary>
        public static IServiceCollection RegisterAgApiClient(this IServiceCollection services, IConfiguration cfg)
        {
            // Reads the four auth values from the ApiAg:AuthSettings section by flat key path. In
            // a JSON configuration, for example, ApiAg:AuthSettings:ClientId maps to the ClientId
            // property nested under ApiAg and AuthSettings.
            var auth = new AuthSettings
            {
                TokenEndpoint = cfg["ApiAg:AuthSettings:TokenEndpoint"],
                ClientId = cfg["ApiAg:AuthSettings:ClientId"],
                ClientSecret = cfg["ApiAg:AuthSettings:ClientSecret"],
                Scopes = cfg["ApiAg:AuthSettings:Scopes"]
            };

            // Reads only the base URL and the application name. AppName is used solely as the
            // User-Agent of the Dsgvo client.
            var svc = new ServiceSettings
            {
                ServiceUrl = cfg["ApiAg:ServiceSettings:ServiceUrl"],
                AppName = cfg["ApiAg:ServiceSettings:AppName"]
            };
            // Called as a plain static method. It runs the same registration as an extension call
            // on services.
            RegisterAgApiClient(services, svc, auth);
            return services;
        }
    }
}
