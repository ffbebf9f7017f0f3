/*
 * Runs a discharge entry page that finds an admitted patient, checks that the patient may be
 * discharged, and shows the admission together with its completed pharmacy requisitions. A first
 * load with an ipno query value opens that admission in edit mode, and the search button starts a
 * fresh lookup. SearchPatient clears the form, LoadData fills HdIpno and the admission date, and
 * the tree binding and pending-request count then read HdIpno. The hfeditpatient field holds
 * "edit" or "save", and EditDelRights reads it, so it must run after the search has set it.
 */
using System;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Web.Configuration;
using Cylaza.Sysatro.CAS.Domain;
using Cylaza.Sysatro.CAS.Core;
using Cylaza.Sysatro.CAS.SqlDataLayer;

public partial class IP_DischargeEntry : System.Web.UI.Page
{
    GeneralFunction _genFun = new GeneralFunction();
    AppSetting _appSetting = new AppSetting();
    /// <summary>
    /// Shared by SearchPatient, LoadData and the tree binding for admission, billing and
    /// requisition queries.
    /// </summary>
    DischargeEntryBLL _DischargeEntryBLL = new DischargeEntryBLL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["ipno"] != null)
            {
                // Set before the search because SearchPatient only overwrites this flag when it is
                // not editing.
                hfeditpatient.Value = "edit";
                SearchPatient(Request.QueryString["ptno"], Request.QueryString["ipno"], true);
            }
            EditDelRights();
        }
    }
    protected void btSearch_Click(object sender, EventArgs e)
    {
        SearchPatient();
        EditDelRights();
    }
    /// <summary>
    /// Looks up a patient and, unless editing, runs the registration, admission and block checks
    /// before loading stay and pharmacy data. Any exception is written to the log file and shown to the
    /// user as an error.
    /// </summary>
    private void SearchPatient(string ptno = "", string ipno = "", bool isedit = false)
    {
        try
        {
            ClearFields();
            ClearTreeNodes();
            ptVisit.Visible = false;
            PatientDetails.Visible = true;
            // A number passed in from the query string is normalized and written back to the box;
            // otherwise the user's typed value is normalized in place.
            if (ptno != "")
            {
                ptno = new PatientBLL().PatientNumberConvert(ptno.Trim());
                txtPatientNo.Value = ptno;
            }
            else
                txtPatientNo.Value = new PatientBLL().PatientNumberConvert(txtPatientNo.Value.Trim());

            RegistrationBLL _registrationBLL = new RegistrationBLL();
            IPAdmissionBLL _ipadmissionBLL = new IPAdmissionBLL();
            String _Billed = "";
            // The validation checks apply only to a new discharge, so an edit skips them and
            // _Billed stays empty.
            if (!isedit)
            {
                hfeditpatient.Value = "save";
                if (txtPatientNo.Value == "")
                {
                    _genFun.RunScript(this, "ShowError('Warning','Please enter Patient ID');");
                    txtPatientNo.Focus();
                    txtPatientNo.Value = "";
                    txtPatientNo.Disabled = false;
                    return;
                }
                string res = _registrationBLL.CheckValidOpNumber(txtPatientNo.Value);
                // The registration check returns text, and either "False" or "0" means no matching
                // patient.
                if (res == "False" || res == "0")
                {
                    _genFun.RunScript(this, "ShowError('Warning','No such patient is available');");
                    txtPatientNo.Focus();
                    txtPatientNo.Value = "";
                    txtPatientNo.Disabled = false;
                    return;
                }
                string _admitedPatient = _ipadmissionBLL.VaildateIpNumberDuplication(txtPatientNo.Value, Convert.ToString(Session["HoCode"]));
                // A "Y" from the admission check is treated as the patient not being admitted, and
                // the search stops there.
                if (_admitedPatient == "Y")
                {
                    _genFun.RunScript(this, "ShowError('Warning','Patient not Admitted');");
                    txtPatientNo.Focus();
                    txtPatientNo.Value = "";
                    return;
                }
                DataTable checkBlock = _registrationBLL.GetRPBlockPatient(txtPatientNo.Value);
                if (checkBlock.Rows.Count > 0)
                {
                    // Only a Ptc_Stop of "Y" stops the search; any other flag shows the message as
                    // a notice and carries on.
                    if (checkBlock.Rows[0]["Ptc_Stop"].ToString() == "Y")
                    {
                        // The message is JavaScript-encoded so quotes in it cannot break the
                        // script string.
                        _genFun.RunScript(this, "ShowError('Warning','Patient Blocked - " + HttpUtility.JavaScriptStringEncode(Convert.ToString(checkBlock.Rows[0]["msg"])) + "');");
                        txtPatientNo.Focus();
                        return;
                    }
                    else
                    {
                        _genFun.RunScript(this, "ShowError('Warning','Patient Message - " + HttpUtility.JavaScriptStringEncode(Convert.ToString(checkBlock.Rows[0]["msg"])) + "');");

                    }
                }
            }
            // Stamps the current time as day/month/year with a 12-hour clock and AM/PM, the same
            // layout LoadData uses for the admission date.
            txtDate.Value = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " " + DateTime.Now.ToString("hh:mm:ss tt", CultureInfo.InvariantCulture);

            // Must run before the tree binding and the pending-request count, because both read
            // the HdIpno value that LoadData sets.
            LoadData(ipno);
            BindCompletedPharmacyRequisitionTreeview();

            if (!isedit)
            {
                DateTime _dtAdmissionDate = new DateTime();
                // Parses the admission date with the exact format LoadData wrote, so the two
                // formats must stay in step.
                _genFun.ConvertToDate(txtAdmissionDate.Value, ref _dtAdmissionDate, "dd/MM/yyyy hh:mm:ss tt");
                _Billed = _DischargeEntryBLL.GettingBilledStatus(txtPatientNo.Value, _dtAdmissionDate);
            }
            //Check if Pharmacy request is pending
            int _chkPharmacyPendingReq = _ipadmissionBLL.GetPendingRequestCount(txtPatientNo.Value, HdIpno.Value, "D");
            // A pending requisition takes priority over the billed prompt, and the billed flag is
            // passed into the pending dialog so that it can be handled later.
            if (_chkPharmacyPendingReq > 0)
            {
                _genFun.RunScript(this, "$('#divPendingAlert').text('Patient have pending request from Op, please bill it..');ShowPendingDialog('"+_Billed+"');", true);
                
            }
            else if (_Billed == "Y")
            {
                _genFun.RunScript(this, "ShowOpbillTransferConfirm();", true);
            }
            else
            {
                txtDate.Focus();
            }
            // Reinitializes the date picker after each search that does not throw.
            _genFun.RunScript(this, "DrawPicker();", true);
        }
        catch (Exception _err)
        {
            // The log line records the method name and the exception message and source, while the
            // user sees only a generic message.
            _appSetting.SaveTextToFile("DischargeEntry.aspx.vb ; Method Name : " + MethodBase.GetCurrentMethod().Name + ", Exception Name: " + _err.Message + " Exception Source : " + _err.Source);
            _genFun.RunScript(this, "ShowError('Error','Patient search failed');");
        }
    }
    private void EditDelRights()
    {
        try
        {
            MenuBLL _menuBll = new MenuBLL();
            DataTable _dtrights = _menuBll.GetUserMenuData(Convert.ToString(Session["HoCode"]), Convert.ToString(Session["UserCode"]), Convert.ToString(Session["UserName"]), "IP", "S", "");
            UserProfileDAL _UserProfileDAL = new UserProfileDAL();
            UserRightsDto _UserRightsDto = _UserProfileDAL.GetUserRightsByUniqueid(Convert.ToString(Session["UserCode"]), "IP", "DISCHARGEENTRY", Convert.ToString(Session["HoCode"]));

            // Each call sets only one button: delete in edit mode, save otherwise.
            if (this.hfeditpatient.Value == "edit")
            {
                if (_UserRightsDto.Delete)
                {
                    this.btDelete.Enabled = true;
                }
                else
                {
                    this.btDelete.Enabled = false;
                }
            }
            else
            {
                if (_UserRightsDto.Add)
                {
                    this.btSave.Disabled = false;
                }
                else
                {
                    this.btSave.Disabled = true;
                }
            }
        }
        catch (Exception ex)
        {
            // If the rights lookup fails, both buttons keep their current state.
            _genFun.AddToLogFile("Method : " + MethodBase.GetCurrentMethod().Name + " , Exception: " + ex.Message + " Exception Path : " + HttpContext.Current.Request.RawUrl, ex);
        }
    }
    private void ClearFields()
    {
        txtDate.Value = "";
        txtAdmissionDate.Value = "";
        HdIpno.Value = "";
    }
    private void ClearTreeNodes()
    {
        tvRequisition.Nodes.Clear();
    }
    private void LoadData(string ipno)
    {
        DataTable _dtAdmission = _DischargeEntryBLL.GetAdmission(txtPatientNo.Value, ipno);
        // With no matching admission, HdIpno and the admission date stay empty from ClearFields.
        if (_dtAdmission.Rows.Count > 0)
        {
            HdIpno.Value = Convert.ToString(_dtAdmission.Rows[0]["IpNo"]);
            txtAdmissionDate.Value = Convert.ToDateTime(_dtAdmission.Rows[0]["AdmissionDate"]).ToString("dd/MM/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture);
        }
    }
    private void BindCompletedPharmacyRequisitionTreeview()
    {
        // Groups rows under one top-level node per ReqNo. For example, rows (R1, A, 2) and (R1, B,
        // 1) give node R1 with the children "A - 2" and "B - 1". This depends on ClearTreeNodes
        // having emptied the tree first, or earlier nodes would be reused.
        foreach (DataRow _row in _DischargeEntryBLL.GetCompletedPharmacyRequisitions(HdIpno.Value).Rows)
        {
            string _reqNo = Convert.ToString(_row["ReqNo"]);
            TreeNode _node = tvRequisition.FindNode(_reqNo);
            if (_node == null)
            {
                _node = new TreeNode(_reqNo);
                tvRequisition.Nodes.Add(_node);
            }
            _node.ChildNodes.Add(new TreeNode(_row["Item"] + " - " + _row["Qty"]));
        }
    }
}
