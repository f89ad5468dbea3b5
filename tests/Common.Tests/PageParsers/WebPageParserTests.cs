/*
 * Tests WebPageParser with PageDriver, a DispatchProxy that fakes IWebDriver. It records the URL
 * it is sent to and answers FindElement by running the XPath on a fixed HTML source. TableParser
 * exposes the parsed page and waits for a table. One test checks that loading returns quickly with
 * rows closed. The other checks that waiting for a missing element times out after twenty seconds
 * and logs an error.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Common.PageParsers;
using HtmlAgilityPack;
using NLog;
using NLog.Targets;
using OpenQA.Selenium;
using Xunit;

namespace Common.Tests.PageParsers
{
    public class WebPageParserTests
    {
        /// <summary>
        /// A WebDriver test double: it keeps the URL it is sent to and serves a fixed page source.
        /// </summary>
        public class PageDriver : DispatchProxy
        {
            public string Source = "";
            public string Url;

            public static IWebDriver Serving(string source)
            {
                // Create builds the proxy. The cast back to PageDriver is what lets the source be
                // set on it.
                var driver = Create<IWebDriver, PageDriver>();
                ((PageDriver)(object)driver).Source = source;
                return driver;
            }

            protected override object Invoke(MethodInfo method, object[] args)
            {
                // Only the Url setter, PageSource and FindElement are served. Any other driver
                // call throws, so an unexpected use fails the test.
                switch (method.Name)
                {
                    case "set_Url": Url = (string)args[0]; return null;
                    case "get_PageSource": return Source;
                    case "FindElement":
                        var document = new HtmlDocument();
                        document.LoadHtml(Source);
                        // By.ToString yields "By.XPath: " followed by the expression, so the
                        // prefix is removed to get the XPath. A missing node throws
                        // NoSuchElementException, as a real driver does.
                        if (document.DocumentNode.SelectSingleNode(args[0].ToString().Replace("By.XPath: ", "")) == null)
                            throw new NoSuchElementException();
                        // The returned element is another proxy, and any call on it throws
                        // NotSupportedException.
                        return Create<IWebElement, PageDriver>();
                    default: throw new NotSupportedException(method.Name);
                }
            }
        }

        private class TableParser : WebPageParser
        {
            private readonly IWebDriver _driver;
            public HtmlNode Result => PageResult;
            public TableParser(IWebDriver driver) { _driver = driver; }
            public override void Parse() => LoadPage(_driver, "http://127.0.0.1/seances");
            protected override void WaitAllThingsLoaded(IWebDriver driver) => WaitAllThingsLoaded(driver, "//table");
            public void Wait(string xpath) => WaitAllThingsLoaded(_driver, xpath);
        }

        [Fact]
        public void LoadedPageIsParsedWithItsRowsClosed()
        {
            // The tr and td tags are left unclosed. The parser is expected to give back two rows
            // with one cell each.
            var driver = PageDriver.Serving("<html><body><table><tr><td>14:00<tr><td>20:30</table></body></html>");
            var parser = new TableParser(driver);

            var watch = Stopwatch.StartNew();
            parser.Parse();

            // The table exists, so the wait must return well before its timeout.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5));
            Assert.Equal("http://127.0.0.1/seances", ((PageDriver)(object)driver).Url);
            var rows = parser.Result.SelectNodes("//table/tr");
            Assert.Equal(new[] { "14:00", "20:30" }, rows.Select(a => a.SelectSingleNode("td").InnerText));
        }

        [Fact]
        public void WaitForAMissingElementEndsAfterTwentySecondsWithTheTimeOutLogged()
        {
            // The logs are captured in memory so the timeout message can be checked.
            var memory = new MemoryTarget();
            LogManager.Setup().LoadConfiguration(c => c.ForLogger().WriteTo(memory));
            var parser = new TableParser(PageDriver.Serving("<html><body><p>Aucune séance</p></body></html>"));

            var watch = Stopwatch.StartNew();
            parser.Wait("//table");

            // The wait lasts about 20 seconds, and up to 30 are allowed.
            Assert.InRange(watch.Elapsed.TotalSeconds, 19.5, 30);
            Assert.Contains(memory.Logs, a => a.Contains("ERROR") && a.Contains("Timed out after 20 seconds"));
        }
    }
}
