// Stand-in for the world-clock web service: a small HTTP service on 127.0.0.1 that answers every
// request with the time as JSON, in the fields of the game's WorldClock.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class WorldClockService
{
    /// <summary>Starts answering on a free port with the time the clock gives; returns the URL.</summary>
    public static string Start(Func<DateTime> utcNow)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        new Thread(() =>
        {
            while (true)
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream);
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    byte[] body = Encoding.UTF8.GetBytes(Reply(utcNow()));
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head);
                    stream.Write(body);
                }
        }) { IsBackground = true }.Start();
        return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/api/json/utc/now";
    }

    static string Reply(DateTime now) => JsonSerializer.Serialize(new
    {
        currentDateTime = now.ToString("yyyy-MM-dd'T'HH:mm'Z'"),
        utcOffset = "00:00:00",
        dayOfTheWeek = now.DayOfWeek.ToString(),
        timeZoneName = "UTC",
        currentFileTime = now.ToFileTimeUtc(),
        ordinalDate = now.ToString("yyyy-") + now.DayOfYear.ToString("000"),
    });
}
