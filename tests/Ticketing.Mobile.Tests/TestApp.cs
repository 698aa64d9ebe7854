/*
 * Hosts the API server on a free local port with a fresh copy of the test data, points the app at
 * it through TICKETING_API_URL, and drives the app on a Phone with text commands. Construct the
 * object first, then call Start before any Tap, Type or Do, because these read Screen and act on
 * Phone. Every action replaces Screen, and Number finds the numbered line to act on by its text.
 * Dispose stops the web host and deletes this instance's storage file. Tests in the assembly run
 * one at a time, since the environment variable and the MvvmCross container are process-wide.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DeviceStandIn;
using Microsoft.AspNetCore.Builder;
using MvvmCross;
using Ticketing.Mobile.Common.Dto;
using Ticketing.Mobile.Common.Enums;
using Ticketing.Mobile.Core.Services.Interface;
using TicketingApi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ticketing.Mobile.Tests
{
    /// <summary>
    /// The API server stand-in on a free port of 127.0.0.1 with the tests' data, and the app started on the
    /// device stand-in against it.
    /// </summary>
    public sealed class TestApp : IDisposable
    {
        /// <summary>
        /// Each instance gets its own data, so tests that change passwords or teams don't affect
        /// each other.
        /// </summary>
        public readonly ApiData Data = NewData();
        public readonly ApiServer Server;
        readonly WebApplication _web;
        /// <summary>
        /// The file name is unique to each instance and kept across Start calls, so a restart
        /// within one test reuses the same file.
        /// </summary>
        public readonly string StoragePath = Path.Combine(Path.GetTempPath(), $"ticketing-test-{Guid.NewGuid():N}.json");
        public Phone Phone { get; private set; }
        public string Screen { get; private set; }

        public TestApp(Action<ApiData> changeData = null)
        {
            // changeData runs before the server is built, so the server is built over the changed
            // data.
            changeData?.Invoke(Data);
            Server = new ApiServer(Data, TimeSpan.FromHours(1));
            // Port 0 lets the operating system choose a free port, and the bound address is read
            // back from Urls once the host has started.
            _web = Server.Build("http://127.0.0.1:0/Ticketing");
            _web.StartAsync().GetAwaiter().GetResult();
            // Set in the constructor, so the address is in place before any Start.
            Environment.SetEnvironmentVariable("TICKETING_API_URL", _web.Urls.First() + "/Ticketing");
        }

        public Customer Anna => Data.Customers[0];

        public TestApp Start(bool rooted = false)
        {
            // Each call makes a new Phone on the same storage file, so calling Start again
            // restarts the app.
            Phone = new Phone(StoragePath, rooted);
            Phone.Start();
            Screen = Phone.Screen();
            return this;
        }

        /// <summary>
        /// Runs the device commands one after another and keeps the last screen.
        /// </summary>
        public string Do(params string[] commands)
        {
            // Each command's result replaces Screen, so later Number lookups match against the
            // newest screen.
            foreach (var command in commands)
                Screen = Phone.Command(command);
            return Screen;
        }

        public string SignIn(string email = "anna@norrera.example", string password = "anna-pass")
        {
            Tap("button: Login");
            Type("Email address", email);
            Type("Password", password);
            return Tap("button: Login");
        }

        /// <summary>
        /// Taps the numbered part of the screen whose line holds the text.
        /// </summary>
        public string Tap(string text) => Do($"tap {Number(text)}");

        /// <summary>
        /// Finds the field by a line containing "entry (" plus the placeholder, then sends "type n
        /// value".
        /// </summary>
        public string Type(string placeholder, string value) => Do($"type {Number($"entry ({placeholder})")} {value}");

        public int Number(string text)
        {
            // Only lines starting with "[" can be acted on, and the first one holding the text
            // wins; for "[12] button: Login" the substring between "[" and "]" gives 12.
            var line = Screen.Split('\n').FirstOrDefault(l => l.StartsWith("[") && l.Contains(text));
            // When nothing matches, the test fails and the message shows the whole screen.
            Assert.True(line != null, $"no '{text}' to act on in:\n{Screen}");
            return int.Parse(line.Substring(1, line.IndexOf(']') - 1));
        }

        /// <summary>
        /// Signs in and fills the Change password page from the Settings tab.
        /// </summary>
        public void FillChangePassword(string oldPassword, string newPassword, string confirmedPassword)
        {
            SignIn();
            Tap("tab: Settings");
            Tap("Change password");
            Type("Enter old password", oldPassword);
            Type("Create new password", newPassword);
            Type("Confirm new password", confirmedPassword);
        }

        /// <summary>
        /// Resolves from the static MvvmCross container, so the result belongs to whichever app was
        /// started last.
        /// </summary>
        public T Resolve<T>() where T : class => Mvx.IoCProvider.Resolve<T>();

        public Ticketing.Mobile.Core.Data.Models.Identity Identity => Resolve<IIdentityService>().Identity;

        /// <summary>
        /// Ends the lifetime of every access token that the server stand-in has issued.
        /// </summary>
        public void ExpireTokens()
        {
            // The cast fixes the private table's shape as token to (customer, expiry).
            var issued = (Dictionary<string, (Customer Customer, DateTime Expires)>)typeof(ApiServer)
                .GetField("_accessTokens", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Server);
            // The keys are copied first, because assigning to a Dictionary while enumerating its
            // keys throws; tokens stay in the table with their expiry set to the current UTC time.
            foreach (var token in issued.Keys.ToList())
                issued[token] = (issued[token].Customer, DateTime.UtcNow);
        }

        public void Dispose()
        {
            // Stops the host before deleting the file; the file is removed on every Dispose.
            _web.StopAsync().GetAwaiter().GetResult();
            File.Delete(StoragePath);
        }

        static ApiData NewData() => new ApiData
        {
            Teams = new List<TeamDto>
            {
                new TeamDto { PortalId = 1, PortalName = "Norrera FC", PortalCode = "norrera", PrimaryColor = "#0B5394", SecondaryColor = "#FFFFFF" },
                new TeamDto { PortalId = 2, PortalName = "Talvatia United", PortalCode = "talvatia", PrimaryColor = "b22222", SecondaryColor = "#FFD700" }
            },
            Customers = new List<Customer>
            {
                new Customer
                {
                    // Returned by Anna, and its credentials match SignIn's defaults.
                    CustomerId = 101, PortalId = 1, Email = "anna@norrera.example", Password = "anna-pass",
                    Loyalty = new LoayltyDetailsDto { Balance = 320, UsedPoints = 80 },
                    Tickets = new List<SoldTicketDto>
                    {
                        Ticket("Final", ProductTypes.Future, "NOR-1"),
                        Ticket("Season pass", ProductTypes.SeasonTicket, "NOR-2"),
                        Ticket("Derby", ProductTypes.SimpleTicket, null)
                    }
                },
                new Customer { CustomerId = 201, PortalId = 2, Email = "chloe@talvatia.example", Password = "chloe-pass", Loyalty = new LoayltyDetailsDto { Balance = 5 } }
            }
        };

        /// <summary>
        /// Every ticket shares the venue, event time and seat; only the name, product type and
        /// barcode vary.
        /// </summary>
        public static SoldTicketDto Ticket(string name, ProductTypes type, string barcode) => new SoldTicketDto
        {
            EventName = name, VenueName = "North Arena", EventDateTime = new DateTimeOffset(2027, 3, 6, 19, 30, 0, TimeSpan.FromHours(2)),
            StandName = "East", SectionDescription = "E4", SeatRow = 12, SeatNumber = 7, ProductType = type, BarcodeCode = barcode
        };
    }
}
