using System;
using Unity.Services.Core.Environments.Internal;

// A friend assembly of Environments sets the current environment, then reads it through IEnvironments.
var environments = new Environments();
environments.Current = args.Length > 0 ? args[0] : "production";
IEnvironments read = environments;
Console.WriteLine(read.Current);
