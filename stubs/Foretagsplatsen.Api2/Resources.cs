// Stand-in for the Företagsplatsen API client library (Foretagsplatsen.Api2): its resources, written from
// their callers in 002_CyveviaUtilsForetagsplatsenCommu. Each call does its work in the in-memory
// stand-in service (Service.cs): an unknown agency or company gives ApiException "NotFound", another
// user's "Forbidden".
using System;
using System.Collections.Generic;
using System.Linq;
using Foretagsplatsen.Api2.Entities;
using Foretagsplatsen.Api2.Entities.Accounts;
using Foretagsplatsen.Api2.Entities.Comments;
using Foretagsplatsen.Api2.Entities.Documents;
using Foretagsplatsen.Api2.Entities.KeyFigures;
using Foretagsplatsen.Api2.Entities.SieImport;

namespace Foretagsplatsen.Api2
{
    /// <summary>
    /// The signed-in user; the callers only get it, to prove the token.
    /// </summary>
    public class MeResource
    {
        internal MeResource() { }
    }

    public class AgencyResource
    {
        private readonly string user;
        internal AgencyResource(string user) { this.user = user; }

        public List<Agency> List()
        {
            return (Store.Run(() => Store.AgenciesOf(user).Select(a => Store.Copy(a.Agency)).ToList()));
        }
    }

    public class AgencyCompanyResource
    {
        private readonly string user;
        private readonly string agency;
        internal AgencyCompanyResource(string user, string agency) { this.user = user; this.agency = agency; }

        public List<Company> List()
        {
            return (Store.Run(() => Store.FindAgency(user, agency).Companies.Select(c => Store.Copy(c.Company)).ToList()));
        }
    }

    public class SieImportResource
    {
        private readonly string user;
        internal SieImportResource(string user) { this.user = user; }

        /// <summary>
        /// Imports the SIE text in data into the agency: the company (#ORGNR, #FNAMN) is created
        /// when new and gets the fiscal years (#RAR) it lacks.
        /// </summary>
        public SieImportResult Upload(SieImportData data, string agencyShortName)
        {
            return (Store.Run(() => Store.Import(Store.FindAgency(user, agencyShortName), data)));
        }
    }

    /// <summary>
    /// A resource of one company; each call runs against the company under the service's lock.
    /// </summary>
    public abstract class CompanyResource
    {
        private readonly string user;
        private readonly string companyId;
        internal CompanyResource(string user, string companyId) { this.user = user; this.companyId = companyId; }

        private protected T Run<T>(Func<CompanyState, T> work)
        {
            return (Store.Run(() => work(Store.FindCompany(user, companyId))));
        }

        private protected void Run(Action<CompanyState> work)
        {
            Run(c => { work(c); return (true); });
        }
    }

    public class CompanyFiscalYearResource : CompanyResource
    {
        internal CompanyFiscalYearResource(string user, string id) : base(user, id) { }

        public List<FiscalYear> List()
        {
            return (Run(c => c.Years.OrderBy(y => y.start).Select(Store.Copy).ToList()));
        }

        public void Update(FiscalYear year)
        {
            Run(c =>
            {
                var kept = Store.Found(c.Years.FirstOrDefault(y => y.id == year.id), "fiscal year " + year.id);
                kept.start = year.start;
                kept.end = year.end;
                kept.chartOfAccountsId = year.chartOfAccountsId;
                kept.currency = year.currency;
            });
        }
    }

    /// <summary>
    /// Charts of accounts, kept per company by id.
    /// </summary>
    public class CompanyChartOfAccountResource : CompanyResource
    {
        internal CompanyChartOfAccountResource(string user, string id) : base(user, id) { }

        public void Create(ChartOfAccounts chart)
        {
            Run(c =>
            {
                Store.Unused(c.Charts.Select(k => k.id), chart.id);
                c.Charts.Add(Store.Copy(chart));
            });
        }

        public void Update(ChartOfAccounts chart)
        {
            Run(c => c.Charts[c.Charts.IndexOf(Store.Found(c.Charts.FirstOrDefault(k => k.id == chart.id), "chart of accounts " + chart.id))] = Store.Copy(chart));
        }
    }

    public class CompanyKeyFigureDataResource : CompanyResource
    {
        internal CompanyKeyFigureDataResource(string user, string id) : base(user, id) { }

        /// <summary>
        /// Keeps the values for the fiscal year; a value for the same key figure and period
        /// replaces the one kept before.
        /// </summary>
        public void Update(string fiscalYearId, List<KeyFigureData> data)
        {
            Run(c =>
            {
                Store.Found(c.Years.FirstOrDefault(y => y.id == fiscalYearId), "fiscal year " + fiscalYearId);
                List<KeyFigureData> kept;
                if (!c.KeyFigures.TryGetValue(fiscalYearId, out kept))
                {
                    c.KeyFigures[fiscalYearId] = kept = new List<KeyFigureData>();
                }
                foreach (var item in data)
                {
                    kept.RemoveAll(k => k.keyFigureInfoId == item.keyFigureInfoId && Store.SamePeriod(k.period, item.period));
                    kept.Add(Store.Copy(item));
                }
            });
        }
    }

    public class CompanyKeyFigurePresetResource : CompanyResource
    {
        internal CompanyKeyFigurePresetResource(string user, string id) : base(user, id) { }

        public KeyFigurePreset Get(string id)
        {
            return (Run(c => Store.Copy(Store.Found(c.Presets.FirstOrDefault(p => p.id == id), "preset " + id))));
        }

        public void Create(KeyFigurePreset preset)
        {
            Run(c =>
            {
                preset.id = Store.Unused(c.Presets.Select(p => p.id), preset.id ?? Store.NewId());
                c.Presets.Add(Store.Copy(preset));
            });
        }

        public void Update(KeyFigurePreset preset)
        {
            Run(c => c.Presets[c.Presets.IndexOf(Store.Found(c.Presets.FirstOrDefault(p => p.id == preset.id), "preset " + preset.id))] = Store.Copy(preset));
        }

        public void Delete(string id)
        {
            Run(c => c.Presets.Remove(Store.Found(c.Presets.FirstOrDefault(p => p.id == id), "preset " + id)));
        }
    }

    public class CompanyCommentResource : CompanyResource
    {
        internal CompanyCommentResource(string user, string id) : base(user, id) { }

        /// <summary>
        /// Removes every comment of the type, e.g. "KeyFigureComment".
        /// </summary>
        public void Delete(string type)
        {
            Run(c => c.Comments.RemoveAll(k => k.type == type));
        }

        /// <summary>
        /// Keeps the comment, setting its created, lastModified and type (its class name).
        /// </summary>
        public void Create(Comment comment)
        {
            Run(c =>
            {
                comment.id = Store.Unused(c.Comments.Select(k => k.id), comment.id ?? Store.NewId());
                comment.created = comment.lastModified = DateTime.Now;
                comment.type = comment.GetType().Name;
                c.Comments.Add(Store.Copy(comment));
            });
        }
    }

    /// <summary>
    /// Paths from the service start with the root "root", e.g. "root/a/b"; paths sent to it with '/'.
    /// </summary>
    public class CompanyDocumentResource : CompanyResource
    {
        internal CompanyDocumentResource(string user, string id) : base(user, id) { }

        /// <summary>
        /// The company's root folder with its folders and files nested below it.
        /// </summary>
        public DocumentFolder Get()
        {
            return (Run(c =>
            {
                var folders = new Dictionary<string, DocumentFolder> { { Store.Root, new DocumentFolder { id = c.RootId, path = Store.Root, created = c.Created } } };
                foreach (var item in c.Documents.OrderBy(d => d.path, StringComparer.Ordinal).Select(Store.Copy))
                {
                    var folder = item as DocumentFolder;
                    if (folder != null)
                    {
                        folders[item.path] = folder;
                        folder.children = new List<Document>();
                    }
                    folders[item.path.Substring(0, item.path.LastIndexOf('/'))].children.Add(item);
                }
                return (folders[Store.Root]);
            }));
        }

        /// <summary>
        /// Makes the folder, e.g. "/a/b/", and its missing parents; "Conflict" when it exists.
        /// </summary>
        public void Create(DocumentFolder folder)
        {
            Run(c => c.Documents.Add(new DocumentFolder { id = Store.NewId(), path = Store.AddPath(c, folder.path, true), created = DateTime.Now }));
        }

        /// <summary>
        /// Adds the file, e.g. "/a/b.pdf", and its missing folders; "Conflict" when the path exists.
        /// </summary>
        public void Create(DocumentFile file)
        {
            Run(c => c.Documents.Add(new DocumentFile { id = Store.NewId(), path = Store.AddPath(c, file.path, false), created = DateTime.Now, data = file.data }));
        }

        /// <summary>
        /// Replaces the data of the file with that id.
        /// </summary>
        public void Update(DocumentFile file)
        {
            Run(c => Store.Found(c.Documents.OfType<DocumentFile>().FirstOrDefault(d => d.id == file.id), "file " + file.id).data = file.data);
        }
    }
}
