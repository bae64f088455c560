<%@ WebService Language="C#" Class="CoreData.Net2.TransactionService.Service" %>
