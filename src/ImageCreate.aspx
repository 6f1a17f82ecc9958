<%@ Page Language="C#" AutoEventWireup="true" Inherits="FenviTec.Publisher.UI.Web.Windows.ImageCreateWindow" %>
