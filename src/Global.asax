<%@ Application Language="C#" Inherits="FenviTec.Publisher.UI.Web.App.GlobalBase" %>
