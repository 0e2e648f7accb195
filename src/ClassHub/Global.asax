<%@ Application Codebehind="Global.asax.cs" Inherits="ClassHub.WebApiApplication" Language="C#" %>
