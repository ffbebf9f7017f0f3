<%-- Stand-in for the sign-in page of the larger program: the signed-in user comes from Web.config. --%>
<%@ Application Language="C#" %>
<script runat="server">
    void Session_Start(object sender, EventArgs e)
    {
        foreach (string key in new[] { "HoCode", "UserCode", "UserName" })
            Session[key] = System.Web.Configuration.WebConfigurationManager.AppSettings[key];
    }
</script>
