// Checks, adds, updates and reads back the status string COMOK (run by run.sh beside it).
var req = new ZALVETIX.ODataReq { Token = new ZALVETIX.Token { SageAuth = "token", SageUsr = "ADMIN", SageWkGrp = "WKGRP" } };
Console.WriteLine("COMOK to add: " + req.IsStatusLoc("COMOK"));
if (req.IsStatusLoc("COMOK")) req.AddStatusLoc("COMOK", "1036", "Envoi OK");
Console.WriteLine("COMOK to add after AddStatusLoc: " + req.IsStatusLoc("COMOK"));
req.UpdateStatus("LocalizationDictionarySet(4)", "{\"LocString\":\"Envoi termine\"}");
var client = new System.Net.WebClient();
client.Headers["SageAuth"] = "token";
Console.WriteLine(client.DownloadString(ZALVETIX.ODataReq.BaseODataUrl + "LocalizationDictionarySet(4)"));
