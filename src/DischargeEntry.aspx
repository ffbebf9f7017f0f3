<%@ Page Language="C#" AutoEventWireup="true" CodeFile="DischargeEntry.aspx.cs" Inherits="IP_DischargeEntry" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Discharge Entry</title>
    <link rel="stylesheet" href="/javascript/jquery-ui/themes/base/jquery-ui.css" />
    <script src="/javascript/jquery/jquery.js"></script>
    <script src="/javascript/jquery-ui/jquery-ui.js"></script>
    <script>
        function ShowError(title, message) {
            alert(title + ': ' + message);
        }
        function ShowPendingDialog(billed) {
            alert($('#divPendingAlert').text());
            if (billed == 'Y')
                ShowOpbillTransferConfirm();
        }
        function ShowOpbillTransferConfirm() {
            alert('OP bills were raised since admission: transfer them to the IP bill.');
        }
        function DrawPicker() {
            $('#txtDate').datepicker({ dateFormat: 'dd/mm/yy' });
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h1>Discharge Entry</h1>
        Patient ID <input type="text" id="txtPatientNo" runat="server" />
        <input type="button" id="btSearch" runat="server" value="Search" onserverclick="btSearch_Click" />
        <input type="hidden" id="hfeditpatient" runat="server" />
        <input type="hidden" id="HdIpno" runat="server" />
        <div id="ptVisit" runat="server"></div>
        <div id="PatientDetails" runat="server" visible="false">
            <p>Admission date <input type="text" id="txtAdmissionDate" runat="server" readonly="readonly" /></p>
            <p>Discharge date <input type="text" id="txtDate" runat="server" /></p>
            <p>Completed pharmacy requisitions</p>
            <asp:TreeView ID="tvRequisition" runat="server" />
        </div>
        <div id="divPendingAlert" style="display:none"></div>
        <input type="button" id="btSave" runat="server" value="Save" />
        <asp:Button ID="btDelete" runat="server" Text="Delete" />
    </form>
</body>
</html>
