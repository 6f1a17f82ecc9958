<%@ Page Language="C#" Inherits="FenviTec.Publisher.UI.Web.Windows.CaptchaImageWindow" %>
