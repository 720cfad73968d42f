// Stand-in for the Företagsplatsen service behind Foretagsplatsen.Api2, written from the callers in
// 002_CyveviaUtilsForetagsplatsenCommu. It keeps the service's state in memory for the process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using DevDefined.OAuth.Storage.Basic;
using Foretagsplatsen.Api2.Entities;
using Foretagsplatsen.Api2.Entities.Accounts;
using Foretagsplatsen.Api2.Entities.Comments;
using Foretagsplatsen.Api2.Entities.Documents;
using Foretagsplatsen.Api2.Entities.KeyFigures;
using Foretagsplatsen.Api2.Entities.SieImport;
using Foretagsplatsen.Api2.Exceptions;

namespace Foretagsplatsen.Api2
{
    internal class AgencyState
    {
        public Agency Agency;
        public string Owner;
        public List<CompanyState> Companies = new List<CompanyState>();
    }

    internal class CompanyState
    {
        public Company Company;
        public AgencyState Agency;
        public string RootId = Store.NewId();
        public DateTime Created = DateTime.Now;
        public List<FiscalYear> Years = new List<FiscalYear>();
        public List<ChartOfAccounts> Charts = new List<ChartOfAccounts>();
        public Dictionary<string, List<KeyFigureData>> KeyFigures = new Dictionary<string, List<KeyFigureData>>();
        public List<KeyFigurePreset> Presets = new List<KeyFigurePreset>();
        public List<Comment> Comments = new List<Comment>();
        /// <summary>Folders and files, flat, by full path such as "root/a/b".</summary>
        public List<Document> Documents = new List<Document>();
    }

    internal static class Store
    {
        internal const string Root = "root";
        private static readonly object sync = new object();
        private static readonly Dictionary<string, string[]> tokens = new Dictionary<string, string[]>();
        private static readonly Dictionary<string, AgencyState> agencies = new Dictionary<string, AgencyState>();
        private static readonly Dictionary<string, CompanyState> companies = new Dictionary<string, CompanyState>();
        private static readonly MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static T Run<T>(Func<T> work)
        {
            lock (sync)
            {
                return (work());
            }
        }

        internal static string NewId()
        {
            return (Guid.NewGuid().ToString());
        }

        /// <summary>
        /// A shallow copy, so what the caller holds and what the service keeps stay apart.
        /// </summary>
        internal static T Copy<T>(T item)
        {
            return (item == null ? item : (T)clone.Invoke(item, null));
        }

        internal static T Found<T>(T item, string what)
        {
            if (item == null)
            {
                throw (new ApiException("NotFound", "Not found: " + what + "."));
            }
            return (item);
        }

        internal static string Unused(IEnumerable<string> ids, string id)
        {
            if (ids.Contains(id))
            {
                throw (new ApiException("Conflict", "Already exists: " + id + "."));
            }
            return (id);
        }

        internal static bool SamePeriod(Period a, Period b)
        {
            return (a == null ? b == null : b != null && a.start == b.start && a.end == b.end);
        }

        /// <summary>
        /// Issues a token and secret of 36 characters each. A user's first sign-in opens an agency
        /// for the user, named and short-named after the user.
        /// </summary>
        internal static AccessToken SignIn(string user)
        {
            return (Run(() =>
            {
                if (!agencies.Values.Any(a => a.Owner == user))
                {
                    agencies[user] = new AgencyState { Owner = user, Agency = new Agency { name = user, shortName = user } };
                }
                var token = new AccessToken { Token = NewId(), TokenSecret = NewId() };
                tokens[token.Token] = new[] { token.TokenSecret, user };
                return (token);
            }));
        }

        /// <summary>
        /// The user the token was issued to, or null when the service did not issue it.
        /// </summary>
        internal static string UserOf(AccessToken token)
        {
            string[] issued = null;
            Run(() => token != null && token.Token != null && tokens.TryGetValue(token.Token, out issued));
            return (issued != null && issued[0] == token.TokenSecret ? issued[1] : null);
        }

        internal static List<AgencyState> AgenciesOf(string user)
        {
            return (agencies.Values.Where(a => a.Owner == user).ToList());
        }

        internal static AgencyState FindAgency(string user, string shortName)
        {
            AgencyState agency;
            agencies.TryGetValue(shortName ?? string.Empty, out agency);
            return (Allowed(Found(agency, "agency " + shortName), user));
        }

        internal static CompanyState FindCompany(string user, string id)
        {
            CompanyState company;
            companies.TryGetValue(id ?? string.Empty, out company);
            Allowed(Found(company, "company " + id).Agency, user);
            return (company);
        }

        private static AgencyState Allowed(AgencyState agency, string user)
        {
            if (agency.Owner != user)
            {
                throw (new ApiException("Forbidden", "The user has no access to " + agency.Agency.shortName + "."));
            }
            return (agency);
        }

        /// <summary>
        /// Turns "/a/b/" into "root/a/b", makes the missing folders above it and returns it.
        /// "Conflict" when it exists (the root always does); a file path needs a file name.
        /// </summary>
        internal static string AddPath(CompanyState company, string path, bool folder)
        {
            var parts = (path ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || (!folder && path.EndsWith("/")))
            {
                throw (new ApiException(folder ? "Conflict" : "BadRequest", "No folder or file name in: " + path + "."));
            }
            var paths = Enumerable.Range(1, parts.Length).Select(n => Root + "/" + string.Join("/", parts.Take(n))).ToList();
            if (company.Documents.Any(d => d.path == paths.Last() || (d is DocumentFile && paths.Contains(d.path))))
            {
                throw (new ApiException("Conflict", "Already exists: " + paths.Last() + "."));
            }
            foreach (var parent in paths.Take(parts.Length - 1).Where(p => !company.Documents.Any(d => d.path == p)))
            {
                company.Documents.Add(new DocumentFolder { id = NewId(), path = parent, created = DateTime.Now });
            }
            return (paths.Last());
        }

        /// <summary>
        /// Reads #ORGNR, #FNAMN and #RAR from the SIE text. With errors nothing changes; otherwise
        /// the company is created when new and gets the fiscal years it lacks.
        /// </summary>
        internal static SieImportResult Import(AgencyState agency, SieImportData data)
        {
            var result = new SieImportResult();
            string orgNr = null, name = null;
            var years = new List<Period>();
            var lines = (data.data ?? string.Empty).Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
            for (var i = 0; i < lines.Length; i++)
            {
                var fields = Fields(lines[i]);
                var label = fields.Count == 0 ? string.Empty : fields[0].Item1.ToUpperInvariant();
                // A SIE #ORGNR line may also carry an acquisition number and an activity number
                // after the identity code. This stub keeps only fields[1], and only from the first
                // #ORGNR line.
                if (label == "#ORGNR" && fields.Count > 1 && orgNr == null)
                {
                    orgNr = fields[1].Item1;
                }
                else if (label == "#FNAMN" && fields.Count > 1)
                {
                    name = fields[1].Item1;
                }
                else if (label == "#RAR")
                {
                    DateTime start = DateTime.MinValue, end = DateTime.MinValue;
                    // In the SIE format a #RAR line holds the label, the year number (0 for the
                    // current year, -1 for the one before), the start date and the end date. This
                    // stub never reads the year number in fields[1]: it matches years by their
                    // dates alone, and a line with fewer than four fields is flagged at its
                    // label's position.
                    var bad = fields.Count < 4 ? fields[0] : !Date(fields[2].Item1, out start) ? fields[2] : !Date(fields[3].Item1, out end) || end < start ? fields[3] : null;
                    if (bad != null)
                    {
                        result.errors.Add(Info(i + 1, bad.Item2, "#RAR", lines[i], "A fiscal year needs a start and an end date (yyyymmdd), the end not before the start."));
                    }
                    else if (!years.Any(y => y.start == start && y.end == end))
                    {
                        years.Add(new Period { start = start, end = end });
                    }
                }
            }
            if (string.IsNullOrEmpty(orgNr))
            {
                result.errors.Add(Info(0, 0, "#ORGNR", string.Empty, "The file has no #ORGNR with the business identity code."));
            }
            if (result.hasErrors)
            {
                return (result);
            }
            var company = agency.Companies.FirstOrDefault(c => c.Company.businessIdentityCode == orgNr);
            if (company == null)
            {
                if (string.IsNullOrEmpty(name))
                {
                    result.warnings.Add(Info(0, 0, "#FNAMN", string.Empty, "The file has no #FNAMN; the company is named by its business identity code."));
                }
                company = new CompanyState { Agency = agency, Company = new Company { id = NewId(), businessIdentityCode = orgNr, name = string.IsNullOrEmpty(name) ? orgNr : name } };
                agency.Companies.Add(company);
                companies[company.Company.id] = company;
            }
            foreach (var year in years.Where(y => !company.Years.Any(f => f.start == y.start && f.end == y.end)))
            {
                company.Years.Add(new FiscalYear { id = NewId(), start = year.start, end = year.end, chartOfAccountsId = data.chartOfAccountsId, currency = data.currency });
            }
            result.success = true;
            return (result);
        }

        private static SieImportInfo Info(int lineNo, int linePos, string label, string line, string explanation)
        {
            return (new SieImportInfo { lineNo = lineNo.ToString(CultureInfo.InvariantCulture), linePos = linePos.ToString(CultureInfo.InvariantCulture), label = label, line = line, explanation = explanation });
        }

        private static bool Date(string text, out DateTime date)
        {
            return (DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date));
        }

        /// <summary>
        /// A SIE line's fields with their 1-based positions; a "quoted field" may hold spaces and \".
        /// </summary>
        private static List<Tuple<string, int>> Fields(string line)
        {
            var fields = new List<Tuple<string, int>>();
            for (var i = 0; i < line.Length; i++)
            {
                if (char.IsWhiteSpace(line[i]))
                {
                    continue;
                }
                var start = i;
                var text = new StringBuilder();
                var quoted = line[i] == '"';
                for (i += quoted ? 1 : 0; i < line.Length && (quoted ? line[i] != '"' : !char.IsWhiteSpace(line[i])); i++)
                {
                    i += quoted && line[i] == '\\' && i + 1 < line.Length ? 1 : 0;
                    text.Append(line[i]);
                }
                fields.Add(Tuple.Create(text.ToString(), start + 1));
            }
            return (fields);
        }
    }
}
