// Stand-in for the app's web service (the one Service/SharePointConnector calls): starts it.
// Run: dotnet run --project stubs/Server --urls http://127.0.0.1:5085
JALRIFEN.Server.JalrifenServer.Build(args).Run();
