/*
 * Sends HTTP requests through IHttpClientWrapper, with a factory that builds a shared HttpClient
 * from an HttpClientConfig and a delegating handler that can simulate connectivity failures,
 * server errors and timeouts. HttpClientWrapperFactory.Get resolves the config (the argument, then
 * Configuration.HttpClientConfig, then Default) and rebuilds the client and wrapper only when the
 * config instance changes. The mock flag selects SimulationHttpMessageHandler wrapped around a
 * real handler. MockHttpClientWrapper skips HttpClient and hands each request to a delegate.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using tornevo.Core;
using tornevo.Core.ORM.Model.Logging;
using System.Net;
using Tlk.WebRequests;
using tornevo.Core.API.Utils;

namespace Alneria.WebRequests
{
	public class HttpClientWrapper : IHttpClientWrapper
	{
		/// <summary>
		/// Static, so each new wrapper replaces the client used by every instance and returned by
		/// GetHttpClient.
		/// </summary>
		private static HttpClient _httpClient;

		public HttpClientWrapper(HttpClient httpClient)
		{
			_httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient), "HttpClient cannot be null.");
		}

		public static HttpClient GetHttpClient() => _httpClient;

		public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request)
		{
			if (request == null)
				throw new ArgumentNullException(nameof(request), "HttpRequestMessage cannot be null.");

			return _httpClient.SendAsync(request);
		}
	}

	public class MockHttpClientWrapper : IHttpClientWrapper
	{
		private readonly Func<HttpRequestMessage, Task<HttpResponseMessage>> _sendAsyncFunc;

		public MockHttpClientWrapper(Func<HttpRequestMessage, Task<HttpResponseMessage>> sendAsyncFunc)
		{
			// A null delegate is accepted here and only fails when SendAsync is called.
			_sendAsyncFunc = sendAsyncFunc;
		}

		public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request) => _sendAsyncFunc(request);
	}


	public class HttpClientConfig
	{
		public HttpClientConfig(SimulationScenario simulation, bool useMockHttpClient = true)
		{
			Current = simulation;
			UseMockHttpClient = useMockHttpClient;
			// Reads DefaultTimeoutSeconds at construction. Changing it later affects only configs
			// created afterwards, not the three presets below.
			TimeoutSeconds = DefaultTimeoutSeconds;
		}

		public bool UseMockHttpClient { get; set; }

		public SimulationScenario Current { get; set; }

		public HttpStatusCode ServerError_StatusCode { get; internal set; } = HttpStatusCode.InternalServerError;
		public int TimeoutSeconds { get; set; }
		public static int DefaultTimeoutSeconds = 200;

		public static readonly HttpClientConfig Default = new HttpClientConfig(SimulationScenario.None, useMockHttpClient: false);
		public static readonly HttpClientConfig ConectivityFailure = new HttpClientConfig(SimulationScenario.ConnectivityFailure, useMockHttpClient: true);
		public static readonly HttpClientConfig ServerError = new HttpClientConfig(SimulationScenario.ServerError, useMockHttpClient: true);
	}

	public static class HttpClientWrapperFactory
	{
		public static HttpClient httpClient;
		private static HttpClientWrapper _wrapper;
		private static HttpClientConfig _currentConfig;

		public static HttpClientWrapper Get(HttpClientConfig config = null, HttpClientHandler _handler = null)
		{
			config = config ?? Configuration.HttpClientConfig ?? HttpClientConfig.Default;
			// Compares references, since HttpClientConfig does not override equality; a new config
			// with identical values still triggers a rebuild.
			if (_currentConfig != config)
			{
				// An explicit handler overrides the mock choice entirely.
				var handler = _handler ?? 
					(config.UseMockHttpClient ? (HttpMessageHandler)new SimulationHttpMessageHandler(new HttpClientHandler(), config) : new HttpClientHandler());

				httpClient = new HttpClient(handler)
				{
					Timeout = TimeSpan.FromSeconds(config.TimeoutSeconds)
				};

				Configuration.ConsoleOut.LogInfo(new[]
					{
						"Created new HttpClient instance",
						$"HttpClient configuration:",
						config.UseMockHttpClient ? "Using mock HttpClient" : "Using real HttpClient",
						"Timeout set to " + config.TimeoutSeconds + " seconds",
					}.ToTextLines());

				_currentConfig = config;
				_wrapper = new HttpClientWrapper(httpClient);
			}

			return _wrapper;
		}
	}

	public class SimulationHttpMessageHandler : DelegatingHandler
	{
		private HttpClientConfig Config { get; }

		public SimulationHttpMessageHandler(HttpMessageHandler innerHandler, HttpClientConfig config) : base(innerHandler)
		{
			Config = config;
		}

		public static Uri FakeUri = new Uri("http://nonexistent.example");

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			// The simulation runs only when a scenario is set and the mock flag is on.
			// ConnectivityFailure throws HttpRequestException, and ServerError returns
			// ServerError_StatusCode (500 by default) without touching the network. Other
			// scenarios fall through.
			if (Config.Current != SimulationScenario.None && Config.UseMockHttpClient)
			{
				switch (Config.Current)
				{
					case SimulationScenario.ConnectivityFailure:
						throw new HttpRequestException("Simulated connectivity failure.");
					case SimulationScenario.ServerError:
						return new HttpResponseMessage(Config.ServerError_StatusCode)
						{
							Content = new StringContent("Simulated server error")
						};
				}
			}

			// Reached for ConnectivityFailure only when the mock flag is off, so the real handler
			// fails against a nonexistent host.
			if (Config.Current == SimulationScenario.ConnectivityFailure)
			{
				request.RequestUri = FakeUri;
			}

			// Create a linked token source with timeout
			using (var timeoutCts = new CancellationTokenSource(TimeSpan.FromSeconds(Config.TimeoutSeconds)))
			using (var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutCts.Token))
			{
				try
				{
					// Cancellation caused by this handler's own timer becomes a TimeoutException.
					// Cancellation of the caller's token still surfaces as
					// OperationCanceledException.
					return await base.SendAsync(request, linkedCts.Token);
				}
				catch (OperationCanceledException) when (timeoutCts.Token.IsCancellationRequested)
				{
					throw new TimeoutException($"The request timed out after {Config.TimeoutSeconds} seconds");
				}
			}
		}
	}
}
