<%@ Application Codebehind="Global.asax.cs" Inherits="AdvantageWeb.MvcApplication" Language="C#" %>
