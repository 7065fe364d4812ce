<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OpenBackOffice.aspx.cs" Inherits="OpenBackOffice" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Back office</title>
</head>
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="hidDietSessionKey" runat="server" />
        <input type="hidden" id="hidOdinDB" runat="server" />
    </form>
</body>
</html>
