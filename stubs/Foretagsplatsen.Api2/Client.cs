// Stand-in for the Företagsplatsen API client library (Foretagsplatsen.Api2): sign-in and the client,
// written from their callers in 002_CyveviaUtilsForetagsplatsenCommu. The work is done by the in-memory
// stand-in service in Service.cs.
using System;
using System.Collections.Generic;
using DevDefined.OAuth.Storage.Basic;
using Foretagsplatsen.Api2.Entities;
using Foretagsplatsen.Api2.Exceptions;

namespace Foretagsplatsen.Api2
{
    public class OAuthService
    {
        private readonly string consumerKey;
        private readonly string consumerSecret;

        public OAuthService(string consumerKey, string consumerSecret, string baseUrl, string callback)
        {
            this.consumerKey = consumerKey;
            this.consumerSecret = consumerSecret;
        }

        /// <summary>
        /// Signs the user in and returns credentials carrying a newly issued access token.
        /// </summary>
        public OAuthCredentials GetCredentials(string userName, string password)
        {
            if (string.IsNullOrEmpty(consumerKey) || string.IsNullOrEmpty(consumerSecret))
            {
                throw (new OAuthConsumerException("The consumer key and secret must not be empty."));
            }
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
            {
                throw (new OAuthAuthorizationException("The user name and password must not be empty."));
            }
            return (new OAuthCredentials(consumerKey, consumerSecret) { Token = Store.SignIn(userName) });
        }
    }

    public class OAuthCredentials
    {
        /// <summary>
        /// The consumer key and secret are dropped here and only Token is kept, whereas the
        /// library's credentials keep them to sign requests.
        /// </summary>
        public OAuthCredentials(string consumerKey, string consumerSecret) { }

        public AccessToken Token { get; set; }
    }

    /// <summary>
    /// Credentials bound to a service address; an empty address means the default one.
    /// </summary>
    public class OAuthRestClient
    {
        public OAuthRestClient(OAuthCredentials credentials, string baseUrl)
        {
            Credentials = credentials;
            BaseUrl = (string.IsNullOrWhiteSpace(baseUrl) ? "https://www.foretagsplatsen.se" : baseUrl.Trim()).TrimEnd('/') + "/";
        }

        internal OAuthCredentials Credentials { get; private set; }
        internal string BaseUrl { get; private set; }
    }

    /// <summary>
    /// Every call needs a token the service issued; otherwise it throws OAuthAuthorizationException.
    /// </summary>
    public class ApiClient
    {
        private readonly OAuthRestClient restClient;

        public ApiClient(OAuthRestClient restClient)
        {
            this.restClient = restClient;
        }

        private string User()
        {
            var user = Store.UserOf(restClient.Credentials == null ? null : restClient.Credentials.Token);
            if (user == null)
            {
                throw (new OAuthAuthorizationException("The access token was not issued by the service."));
            }
            return (user);
        }

        public MeResource GetMeResource() { User(); return (new MeResource()); }
        public AgencyResource GetAgencyResource() { return (new AgencyResource(User())); }
        public AgencyCompanyResource GetAgencyCompanyResource(Agency agency) { return (new AgencyCompanyResource(User(), agency == null ? null : agency.shortName)); }
        public SieImportResource GetSieImportResource() { return (new SieImportResource(User())); }
        public CompanyFiscalYearResource GetCompanyFiscalYearResource(string id) { return (new CompanyFiscalYearResource(User(), id)); }
        public CompanyChartOfAccountResource GetCompanyChartOfAccountResource(string id) { return (new CompanyChartOfAccountResource(User(), id)); }
        public CompanyKeyFigureDataResource GetCompanyKeyFigureDataResource(string id) { return (new CompanyKeyFigureDataResource(User(), id)); }
        public CompanyKeyFigurePresetResource GetCompanyKeyFigurePresetResource(string id) { return (new CompanyKeyFigurePresetResource(User(), id)); }
        public CompanyCommentResource GetCompanyCommentResource(string id) { return (new CompanyCommentResource(User(), id)); }
        public CompanyDocumentResource GetCompanyDocumentResource(string id) { return (new CompanyDocumentResource(User(), id)); }

        /// <summary>
        /// "{base}login?businessIdentityCode=…&amp;service=…&amp;token=…"; an empty code or service is left out.
        /// </summary>
        public LoginRequest GetLoginRequest(LoginParameters parameters)
        {
            User();
            var query = new List<string>();
            if (!string.IsNullOrEmpty(parameters.businessIdentityCode))
            {
                query.Add("businessIdentityCode=" + Uri.EscapeDataString(parameters.businessIdentityCode));
            }
            if (!string.IsNullOrEmpty(parameters.service))
            {
                query.Add("service=" + Uri.EscapeDataString(parameters.service));
            }
            query.Add("token=" + Uri.EscapeDataString(restClient.Credentials.Token.Token));
            return (new LoginRequest { Address = new Uri(restClient.BaseUrl + "login?" + string.Join("&", query)) });
        }
    }

    public class LoginParameters
    {
        public string businessIdentityCode { get; set; }
        public string service { get; set; }

        public static LoginParameters CreateOAuthLoginParameters(string businessIdentityCode, string service)
        {
            return (new LoginParameters { businessIdentityCode = businessIdentityCode, service = service });
        }
    }

    public class LoginRequest
    {
        public Uri Address { get; set; }
    }
}
