using System;
using System.Collections.Generic;
using MelmeNex.Old.PublicInterfaces;
using Xunit;

namespace MelmeNex.Old.Tests
{
    public class WindowEventConnectorTests
    {
        [Fact]
        public void ASignalFromTheHostCarriesItsArgumentAsAGuidWhenCastSo()
        {
            var connector = new WindowEventConnector();
            var received = new List<KeyValuePair<string, object>>();
            connector.ReceiveHostWindowEvent += (sender, name, arg) => received.Add(new KeyValuePair<string, object>(name, arg));
            ICOMWindowEventConnector fromNative = connector;

            var id = Guid.NewGuid();
            fromNative.throwNamedEvent("PostSave", "(_CAST=GUID)" + id.ToString("B"));
            fromNative.throwNamedEvent("PostLoad", "Invoice 12");
            fromNative.throwNamedEvent("PostSave", "(_CAST=GUID)not-a-guid");

            Assert.Equal(2, received.Count);
            Assert.Equal(id, received[0].Value);
            Assert.Equal("Invoice 12", received[1].Value);
        }
    }
}
