// Stand-in for the GeneXus .NET runtime: the settings file (.NET appSettings XML).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace GeneXus.Configuration
{
   public static class Config
   {
      // A relative path is taken from the working directory.
      public static string ConfigFileName = Path.Combine( AppContext.BaseDirectory, "client.exe.config");

      public static string GetValueOf( string key )
      {
         return Settings( ).TryGetValue( key, out string value) ? value : null;
      }

      internal static Dictionary<string, string> Settings( )
      {
         Dictionary<string, string> settings = new Dictionary<string, string>();
         if ( File.Exists( ConfigFileName) )
         {
            foreach ( XElement add in XDocument.Load( ConfigFileName).Descendants( "appSettings").Elements( "add") )
            {
               settings[(string)add.Attribute( "key")] = (string)add.Attribute( "value");
            }
         }
         return settings;
      }
   }
}
