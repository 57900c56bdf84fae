// Stand-in for the browser with the Silverlight plug-in: Browser <Page.xaml>, then input lines (see Host).
using System;
using Browser;

if (args.Length != 1)
{
    Console.Error.WriteLine("usage: Browser <Page.xaml>");
    return 1;
}
Host.Run(args[0], Console.In, Console.Out);
return 0;
