// Starts the server stand-in: dotnet run --project stubs/Servers -- --urls http://127.0.0.1:5080 [--AdConfig 0] [--Country India]
ServerApp.Create(args).Run();
