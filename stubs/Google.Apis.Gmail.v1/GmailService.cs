// Stands in for the Gmail API client (Google.Apis.Gmail.v1): GmailService with the send scope and
// users.messages.send, which posts the message (its Raw form, URL-safe Base64 of the MIME text) as JSON to
// {BaseUri}gmail/v1/users/{userId}/messages/send through the client core's authorised HTTP client and
// returns the Message the service answers. The base address is the initializer's BaseUri when one is given.
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Services;
using Newtonsoft.Json;

namespace Google.Apis.Gmail.v1
{
    public class GmailService : BaseClientService
    {
        private const string DefaultBaseUri = "https://gmail.googleapis.com/";
        private readonly string baseUri;

        public GmailService(Initializer initializer)
            : base(initializer)
        {
            baseUri = string.IsNullOrEmpty(initializer.BaseUri) ? DefaultBaseUri : initializer.BaseUri;
            Users = new UsersResource(this);
        }

        public override IList<string> Features => new string[0];

        public override string Name => "gmail";

        public override string BaseUri => baseUri;

        public override string BasePath => "";

        public virtual UsersResource Users { get; }

        public class Scope
        {
            public static string GmailSend = "https://www.googleapis.com/auth/gmail.send";
        }
    }

    public class UsersResource
    {
        public UsersResource(GmailService service)
        {
            Messages = new MessagesResource(service);
        }

        public virtual MessagesResource Messages { get; }

        public class MessagesResource
        {
            private readonly GmailService service;

            public MessagesResource(GmailService service)
            {
                this.service = service;
            }

            public virtual SendRequest Send(Message body, string userId)
            {
                return new SendRequest(service, body, userId);
            }

            public class SendRequest
            {
                private readonly GmailService service;
                private readonly Message body;
                private readonly string userId;

                public SendRequest(GmailService service, Message body, string userId)
                {
                    this.service = service;
                    this.body = body;
                    this.userId = userId;
                }

                public Message Execute()
                {
                    string uri = service.BaseUri + "gmail/v1/users/" + System.Uri.EscapeDataString(userId) + "/messages/send";
                    var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = service.HttpClient.PostAsync(uri, content).Result;
                    response.EnsureSuccessStatusCode();
                    return JsonConvert.DeserializeObject<Message>(response.Content.ReadAsStringAsync().Result);
                }
            }
        }
    }
}

namespace Google.Apis.Gmail.v1.Data
{
    public class Message
    {
        [JsonProperty("raw")]
        public string Raw { get; set; }
    }
}
