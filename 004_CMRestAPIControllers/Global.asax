<%@ Application Codebehind="Global.asax.cs" Inherits="CMRestAPI.WebApiApplication" Language="C#" %>
