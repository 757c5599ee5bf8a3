/*
 * Runs an HttpListener on localhost at the given port. It answers plain HTTP requests with a
 * status text and upgrades WebSocket requests into tracked clients, which receive JSON-serialized
 * MonitorMessage envelopes. Start runs the accept loop and does not return until that loop ends,
 * after which it stops the listener. Each client has its own CancellationTokenSource in _clients,
 * shared by the receive loop, broadcasting and disconnect handling, and
 * HandleClientDisconnectAsync removes and cancels it. Pausing suppresses every broadcast until
 * Resume, and derived classes hook in by overriding the message, connect, error and pause
 * handlers.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using tornevo.Core.Model.Executor;
using tornevo.Core.Model.Executor.Monitor;
using Task = System.Threading.Tasks.Task;
using JsonSerializer = System.Text.Json.JsonSerializer;

namespace tornevo.Core.Monitoring;

/// <summary>
/// Base class for WebSocket-based task monitors
/// </summary>
public abstract class WebSocketMonitorBase : TaskMonitorBase, IMonitor
{
    /// <summary>
    /// Maps each accepted socket to the token source that cancels its receive loop and its sends;
    /// removal from this map is what marks a client as gone.
    /// </summary>
    protected readonly ConcurrentDictionary<WebSocket, CancellationTokenSource> _clients;
    /// <summary>
    /// Created once in the constructor and cancelled by Stop to end the accept loop.
    /// </summary>
    protected readonly CancellationTokenSource _serverCts;
    protected readonly int _port;
    private readonly HttpListener _httpListener;
    private Task? _listenerTask;

    public WebSocketMonitorBase(int port = 5000)
    {
        _port = port;
        _clients = new ConcurrentDictionary<WebSocket, CancellationTokenSource>();
        _serverCts = new CancellationTokenSource();
        _httpListener = new HttpListener();
        
        // Initialize listener
        var prefix = $"http://localhost:{port}/";
        Console.WriteLine($"Initializing HTTP listener with prefix: {prefix}");
        // The prefix is registered here so the listener already has it when Start calls
        // _httpListener.Start.
        _httpListener.Prefixes.Add(prefix);
    }

    /// <summary>
    /// Start the monitor
    /// </summary>
    public override async Task Start()
    {
        // A second Start while the first is still running throws instead of starting another loop.
        if (IsMonitoring)
            throw new InvalidOperationException("Monitor is already running");

        try
        {
            Console.WriteLine("Starting HTTP listener...");
            _httpListener.Start();
            Console.WriteLine("HTTP listener started successfully");

            IsMonitoring = true;
            StartedAt = DateTime.Now;

            // Start listening for WebSocket connections
            Console.WriteLine("Starting client listener task...");
            // Start awaits the loop task, so it completes only when the loop exits: through
            // cancellation, through a listener that stopped listening, or through an exception
            // escaping it.
            _listenerTask = ListenForClientsAsync();

            // Wait for the server to stop
            await _listenerTask;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Error starting monitor: {ex.GetType().Name} - {ex.Message}");
            throw;
        }
        finally
        {
            // The finally block runs on both normal exit and failure, so the state is reset
            // whatever ended the loop.
            if (_httpListener.IsListening)
            {
                Console.WriteLine("Stopping HTTP listener...");
                _httpListener.Stop();
            }
            IsMonitoring = false;
            StoppedAt = DateTime.Now;
        }
    }

    /// <summary>
    /// Listen for WebSocket client connections
    /// </summary>
    private async Task ListenForClientsAsync()
    {
        Console.WriteLine("Listener loop starting...");
        
        // The token is checked only at the top of each iteration, so a Stop while GetContextAsync
        // is waiting takes effect after the next request completes or the wait fails.
        while (!_serverCts.Token.IsCancellationRequested)
        {
            try
            {
                if (!_httpListener.IsListening)
                {
                    Console.WriteLine("Warning: HTTP listener is not listening!");
                    break;
                }

                var context = await _httpListener.GetContextAsync();
                
                // Simple health check endpoint
                if (!context.Request.IsWebSocketRequest)
                {
                    // Any non-WebSocket request gets the fixed text reply. Continue skips the
                    // upgrade code, and the using block still disposes the response.
                    using (var response = context.Response)
                    {
                        var responseText = "Task Monitor Server is running";
                        var buffer = System.Text.Encoding.UTF8.GetBytes(responseText);
                        response.ContentLength64 = buffer.Length;
                        response.ContentType = "text/plain";
                        await response.OutputStream.WriteAsync(buffer, 0, buffer.Length);
                        response.Close();
                        continue;
                    }
                }
                
                // A null subprotocol accepts the upgrade without negotiating one.
                var websocketContext = await context.AcceptWebSocketAsync(null);

                var clientCts = new CancellationTokenSource();
                // The socket is tracked before its receive loop starts, so broadcasts and
                // disconnect handling can find its token. The loop runs without being awaited and
                // reports its own errors through OnError.
                if (_clients.TryAdd(websocketContext.WebSocket, clientCts))
                {
                    OnClientConnected(websocketContext.WebSocket);
                    
                    // Handle client in background
                    _ = HandleClientAsync(websocketContext.WebSocket, clientCts.Token);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error in listener loop: {ex.GetType().Name} - {ex.Message}");
                // A failure while accepting or answering one request is logged, and the loop
                // continues after a one-second pause, so a persistent error produces about one log
                // line per second.
                await Task.Delay(1000); // Prevent tight loop on errors
            }
        }
    }

    private bool ValidatePrefix(string prefix)
    {
        if (!prefix.EndsWith("/"))
            return false;

        if (!Uri.TryCreate(prefix, UriKind.Absolute, out var uri))
            return false;

        return true;
    }

    /// <summary>
    /// Handle a connected client
    /// </summary>
    protected virtual async Task HandleClientAsync(WebSocket webSocket, CancellationToken token)
    {
        try
        {
            // Each ReceiveAsync fills at most 4096 bytes and EndOfMessage is not checked, so a
            // longer text message reaches HandleClientMessageAsync as several separate pieces.
            var buffer = new byte[4096];
            while (webSocket.State == WebSocketState.Open && !token.IsCancellationRequested)
            {
                var receiveResult = await webSocket.ReceiveAsync(new ArraySegment<byte>(buffer), token);

                if (receiveResult.MessageType == WebSocketMessageType.Close)
                {
                    // Disconnect runs here and again in finally; the second call does nothing
                    // because the client is already removed from _clients.
                    await HandleClientDisconnectAsync(webSocket);
                    break;
                }

                if (receiveResult.MessageType == WebSocketMessageType.Text)
                {
                    var message = Encoding.UTF8.GetString(buffer, 0, receiveResult.Count);
                    await HandleClientMessageAsync(webSocket, message);
                }
            }
        }
        catch (Exception ex)
        {
            // An OperationCanceledException from the client token, raised when
            // HandleClientDisconnectAsync cancels it from elsewhere, also lands here and is
            // broadcast as an error.
            OnError(ex);
        }
        finally
        {
            await HandleClientDisconnectAsync(webSocket);
        }
    }

    /// <summary>
    /// Handle a message from a client
    /// </summary>
    protected virtual Task HandleClientMessageAsync(WebSocket client, string message)
    {
        // Default implementation - derived classes can override
        return Task.CompletedTask;
    }

    /// <summary>
    /// Handle a new client connection
    /// </summary>
    protected virtual void OnClientConnected(WebSocket client)
    {
        // The count already includes the new client, because it was added to _clients before this
        // call; the broadcast is not awaited.
        _ = BroadcastMessageAsync("clientConnected", new
        {
            count = _clients.Count,
            timestamp = DateTime.Now
        });
    }

    /// <summary>
    /// Handle WebSocket errors
    /// </summary>
    protected virtual void OnError(Exception ex)
    {
        _ = BroadcastMessageAsync("error", new
        {
            message = ex.Message,
            timestamp = DateTime.Now
        });
    }

    /// <summary>
    /// Broadcast a message to all connected clients
    /// </summary>
    protected async Task BroadcastMessageAsync<T>(string type, T data)
    {
        // Don't broadcast if paused
        if (_isPaused)
            return;
        // The envelope is serialized once, and the same bytes are sent to every client.
        var message = new MonitorMessage<T>
        {
            Type = type,
            Timestamp = DateTime.Now,
            Data = data
        };

        var json = JsonSerializer.Serialize(message);
        var bytes = Encoding.UTF8.GetBytes(json);
        var segment = new ArraySegment<byte>(bytes);

        var disconnectedClients = new ConcurrentBag<WebSocket>();

        // Sends are awaited one client at a time. A socket that is not open, or whose send throws,
        // is collected rather than retried; this includes a socket whose entry was removed
        // meanwhile, so that the _clients indexer throws.
        foreach (var client in _clients.Keys)
        {
            try
            {
                if (client.State == WebSocketState.Open)
                {
                    await client.SendAsync(segment, WebSocketMessageType.Text, true, _clients[client].Token);
                }
                else
                {
                    disconnectedClients.Add(client);
                }
            }
            catch
            {
                disconnectedClients.Add(client);
            }
        }

        // Clean up disconnected clients
        foreach (var client in disconnectedClients)
        {
            // Cleanup waits until every send has been tried, and each disconnect then broadcasts
            // its own new count to the remaining clients.
            await HandleClientDisconnectAsync(client);
        }
    }

    /// <summary>
    /// Handle client disconnection
    /// </summary>
    protected virtual async Task HandleClientDisconnectAsync(WebSocket client)
    {
        // TryRemove makes this idempotent: only the first call for a socket cancels and disposes
        // its token, closes it and broadcasts the new count, and later calls do nothing.
        if (_clients.TryRemove(client, out var cts))
        {
            // Cancelling ends the receive loop and any pending send that uses this token.
            cts.Cancel();
            cts.Dispose();

            if (client.State == WebSocketState.Open)
            {
                try
                {
                    await client.CloseAsync(WebSocketCloseStatus.NormalClosure, "Disconnecting", CancellationToken.None);
                }
                catch
                {
                    // Ignore close errors
                }
            }

            // The count is read after removal, so it excludes the client that just left.
            _ = BroadcastMessageAsync("clientDisconnected", new
            {
                count = _clients.Count,
                timestamp = DateTime.Now
            });
        }
    }

    /// <summary>
    /// Stop the monitor
    /// </summary>
    public override void Stop()
    {
        if (!IsMonitoring) return;

        // Stop only signals the accept loop and updates state; the listener itself is stopped in
        // the finally block of Start once the loop ends.
        _serverCts.Cancel();
        StoppedAt = DateTime.Now;
        IsMonitoring = false;
        // Clearing the pause flag before broadcasting lets the monitorStopped message through,
        // since BroadcastMessageAsync returns early while paused.
        _isPaused = false;

        _ = BroadcastMessageAsync("monitorStopped", new { 
            stoppedAt = StoppedAt,
            timestamp = DateTime.Now
        });
    }

    public override void Pause()
    {
        if (!IsMonitoring || _isPaused) return;
        
        _isPaused = true;
        OnPaused();
    }

    public override void Resume()
    {
        if (!IsMonitoring || !_isPaused) return;
        
        // The flag is cleared before OnResumed so that its Running broadcast is not suppressed.
        _isPaused = false;
        OnResumed();
    }

    /// <summary>
    /// Called when the monitor is paused
    /// </summary>
    protected virtual void OnPaused()
    {
        _ = BroadcastMessageAsync("monitorState", new
        {
            state = "Paused"
        });
    }

    /// <summary>
    /// Called when the monitor is resumed
    /// </summary>
    protected virtual void OnResumed()
    {
        _ = BroadcastMessageAsync("monitorState", new
        {
            state = "Running"
        });
    }

    /// <summary>
    /// Clean up resources
    /// </summary>
    public override void Dispose()
    {
        if (!IsDisposed)
        {
            // Stop runs first, so the accept loop is signalled before the token source it reads is
            // disposed.
            Stop();
            _serverCts.Dispose();

            // Client token sources and sockets are disposed directly here, without the close
            // handshake or the disconnect broadcasts of HandleClientDisconnectAsync.
            foreach (var (client, cts) in _clients)
            {
                cts.Dispose();
                client.Dispose();
            }
            _clients.Clear();

            _httpListener.Close();
            IsDisposed = true;
        }
        GC.SuppressFinalize(this);
    }
}
