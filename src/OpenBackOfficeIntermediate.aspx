<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OpenBackOfficeIntermediate.aspx.cs" Inherits="OpenBackOfficeIntermediate" %>
