<%@ Page Language="C#" AutoEventWireup="true" Inherits="CSharp_OWC._Default" %>
<form id="form1" runat="server">
    <asp:DropDownList ID="DropDownList1" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="Draw" OnClick="Button1_Click" />
    <asp:ImageMap ID="ImageMap1" runat="server" />
</form>
