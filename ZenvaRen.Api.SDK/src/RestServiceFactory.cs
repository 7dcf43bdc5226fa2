/*
 * Builds Refit clients for interface T over one stored HttpClient and RefitSettings. Each
 * constructor chains to the last one. A base address, with or without a handler, creates the
 * HttpClient. A bare HttpClient gets Newtonsoft.Json settings that drop null values and write ISO
 * dates. Every client that Create returns shares that same HttpClient.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Refit;

namespace ZenvaRen.Api.SDK
{
    public class RestServiceFactory<T> : IFactory<T>
    {
        public static readonly JsonSerializerSettings DefaultJsonSerializerSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
        };

        private readonly HttpClient httpClient;
        private readonly RefitSettings refitSettings;

        public RestServiceFactory(Uri baseAddress)
            : this(new HttpClient { BaseAddress = baseAddress })
        { }

        /// <summary>
        /// Passing true makes the HttpClient dispose the handler when the client itself is
        /// disposed.
        /// </summary>
        public RestServiceFactory(Uri baseAddress, HttpClientHandler clientHandler)
            : this(new HttpClient(clientHandler, true) { BaseAddress = baseAddress })
        { }

        public RestServiceFactory(HttpClient httpClient) : this(
            httpClient,
            new RefitSettings(new NewtonsoftJsonContentSerializer(DefaultJsonSerializerSettings))
            )
        { }

        public RestServiceFactory(HttpClient httpClient, RefitSettings refitSettings)
        {
            this.httpClient = httpClient;
            this.refitSettings = refitSettings;
        }

        public T Create()
            => RestService.For<T>(httpClient, refitSettings);

    }
}
