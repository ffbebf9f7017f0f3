/*
 * Business-logic classes that each send one parameterized query through SqlHelper.GetDataTable and
 * reduce the result to a flag string, a row count or the raw table, plus page helpers for startup
 * scripts, exact date parsing and log lines. Arguments bind positionally as @p0, @p1 and so on.
 * Flags differ by class: some return "True"/"False", others "Y"/"N".
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Web.Configuration;
using System.Web.Hosting;
using System.Web.UI;
using Cylaza.Sysatro.CAS.SqlDataLayer;

namespace Cylaza.Sysatro.CAS.Core
{
    public class PatientBLL
    {
        public string PatientNumberConvert(string ptno)
        {
            // Trims surrounding whitespace and upper-cases with invariant rules, so " ab12 "
            // becomes "AB12"; a null input throws.
            return ptno.Trim().ToUpperInvariant();
        }
    }

    public class RegistrationBLL
    {
        public string CheckValidOpNumber(string ptno)
        {
            // Returns "True" when at least one Patient row has exactly this number, otherwise
            // "False".
            return SqlHelper.GetDataTable("SELECT PtNo FROM Patient WHERE PtNo = @p0", ptno).Rows.Count > 0 ? "True" : "False";
        }

        public DataTable GetRPBlockPatient(string ptno)
        {
            return SqlHelper.GetDataTable("SELECT Ptc_Stop, msg FROM PatientCaution WHERE PtNo = @p0", ptno);
        }
    }

    public class IPAdmissionBLL
    {
        public string VaildateIpNumberDuplication(string ptno, string hoCode)
        {
            // Returns "Y" when the patient has no undischarged admission at this HoCode, and "N"
            // when one is still open.
            return SqlHelper.GetDataTable("SELECT IpNo FROM IPAdmission WHERE PtNo = @p0 AND HoCode = @p1 AND Discharged = 'N'", ptno, hoCode).Rows.Count == 0 ? "Y" : "N";
        }

        public int GetPendingRequestCount(string ptno, string ipno, string reqType)
        {
            // Counts only requisitions still in status P.
            return SqlHelper.GetDataTable("SELECT ReqNo FROM PharmacyRequisition WHERE PtNo = @p0 AND IpNo = @p1 AND ReqType = @p2 AND Status = 'P'", ptno, ipno, reqType).Rows.Count;
        }
    }

    public class DischargeEntryBLL
    {
        public string GettingBilledStatus(string ptno, DateTime admissionDate)
        {
            // The admission date is sent as invariant yyyy-MM-dd HH:mm:ss text; "Y" means at least
            // one OPBill row for the patient has a BillDate on or after it.
            return SqlHelper.GetDataTable("SELECT PtNo FROM OPBill WHERE PtNo = @p0 AND BillDate >= @p1", ptno, admissionDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)).Rows.Count > 0 ? "Y" : "N";
        }

        public DataTable GetAdmission(string ptno, string ipno)
        {
            // @p1 appears twice with one value: a non-empty ipno selects that admission, while an
            // empty ipno selects the patient's undischarged admissions.
            return SqlHelper.GetDataTable("SELECT IpNo, AdmissionDate FROM IPAdmission WHERE PtNo = @p0 AND (IpNo = @p1 OR (@p1 = '' AND Discharged = 'N'))", ptno, ipno);
        }

        public DataTable GetCompletedPharmacyRequisitions(string ipno)
        {
            return SqlHelper.GetDataTable("SELECT r.ReqNo, i.Item, i.Qty FROM PharmacyRequisition r JOIN PharmacyRequisitionItem i ON i.ReqNo = r.ReqNo WHERE r.IpNo = @p0 AND r.Status = 'C'", ipno);
        }
    }

    public class MenuBLL
    {
        public DataTable GetUserMenuData(string hoCode, string userCode, string userName, string module, string menuType, string parent)
        {
            return SqlHelper.GetDataTable("SELECT MenuCode FROM UserRights WHERE HoCode = @p0 AND UserCode = @p1 AND Module = @p2", hoCode, userCode, module);
        }
    }

    public class GeneralFunction
    {
        public void RunScript(Page page, string script, bool addScriptTags = true)
        {
            // The script text doubles as the registration key, so identical text registered again
            // for the same page type is added only once.
            page.ClientScript.RegisterStartupScript(page.GetType(), script, script, addScriptTags);
        }

        public void ConvertToDate(string text, ref DateTime date, string format)
        {
            DateTime parsed;
            // On a parse failure date keeps its previous value, so the caller's preset value acts
            // as the fallback.
            if (DateTime.TryParseExact(text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
                date = parsed;
        }

        public void AddToLogFile(string text, Exception ex)
        {
            // Only the text and the stack trace are written, not the exception message.
            new AppSetting().SaveTextToFile(text + " " + ex.StackTrace);
        }
    }

    public class AppSetting
    {
        public void SaveTextToFile(string text)
        {
            // The file name comes from the LogFile app setting under App_Data; each call appends
            // one timestamped line.
            File.AppendAllText(HostingEnvironment.MapPath("~/App_Data/" + WebConfigurationManager.AppSettings["LogFile"]), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + text + Environment.NewLine);
        }
    }
}
