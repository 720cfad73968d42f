/*
 * Declares the COM-visible operations of the communicator: sign-in, login URLs, chart-of-accounts
 * upload and connection, SIE import, key figures, presets, document upload, service URL, language
 * and agencies. Each member has a fixed dispatch id from 1 to 19, which late-bound COM callers
 * use, so changing an id or reusing one breaks existing callers. Entities pass through the COM
 * interfaces in this namespace. Several lists are typed as object, so they take whatever value a
 * COM caller passes.
 */
using System;
using System.Runtime.InteropServices;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities.Accounts;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Enum;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Model.Enum;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces
{
    [ComVisible(true)]
    [Guid("CFBBB605-845A-48b8-B0E9-0754FFEB7FDF")]
    public interface ICommunicator
    {
        [DispId(1)]
        string InitNew(string username, string password);

        [DispId(2)]
        InitReuseResultEnum InitReuse(string accessToken);

        /// <summary>
        /// Takes a chart built through IChartOfAccounts, such as ChartOfAccountsClass, once its
        /// groups and intervals have been added.
        /// </summary>
        [DispId(3)]
        bool SetChartsOfAccounts(string agencyId, string businessIdentityCode, IChartOfAccounts chartOfAccounts);

		[DispId(4)]
		string GetLoginUrl();

		[DispId(5)]
		string GetCompanyLoginUrl(string businessIdentityCode);

		[DispId(6)]
		string GetCompanyServiceLoginUrl(string businessIdentityCode, string service);

		[DispId(7)]
		IImportSieResult SieImport(string agencyId, IImportData importData, string path);

		/// <summary>
		/// keyFigureDataObject is typed object, so its shape is not checked by the interface.
		/// </summary>
		[DispId(8)]
		bool SetKeyFigureData(string agencyId, string businessIdentityCode, string yearId, object keyFigureDataObject);

		[DispId(9)]
		string GetFiscalYearId(string agencyId, string businessIdentityCode, DateTime startDate, DateTime endDate);

		[DispId(10)]
		string UploadDocumentPath(string agencyId, string businessIdentityCode, string path, string file, bool overwriteExisting);

		[DispId(11)]
		string UploadDocumentStream(string agencyId, string businessIdentityCode, string path, byte[] data, bool overwriteExisting);

		/// <summary>
		/// The action enum chooses the kind of connection to make for the given chart id.
		/// </summary>
		[DispId(12)]
		bool ConnectChartsOfAccounts(string agencyId, string businessIdentityCode, string chartOfAccountsId, string currencyCulture, ConnectChartsOfAccountsEnum action);

		[DispId(13)]
		string UploadPreset(string agencyId, string businessIdentityCode, string id, string name, object keyFigureDataIdList, string description);

		[DispId(14)]
		string RemovePreset(string agencyId, string businessIdentityCode, string id);

		[DispId(15)]
		string UploadKeyFigureComments(string agencyId, string businessIdentityCode, object keyFigureDataIdList);

		[DispId(16)]
		bool SetServiceUrl(string url);

		[DispId(17)]
		IAgencies GetAgencies();

		[DispId(18)]
		bool SetLanguage(string Language);

		[DispId(19)]
		string CreateDocumentDirectories(string agencyId, string businessIdentityCode, string dirPath);
	}
}
