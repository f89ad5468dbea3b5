/*
 * Base for Selenium-driven page parsers. LoadPage points the driver at a URL, waits through the
 * subclass's WaitAllThingsLoaded, and then parses the rendered source with HtmlAgilityPack into
 * PageResult for querying. The XPath overload of WaitAllThingsLoaded is a helper that subclasses
 * can call.
 */
using System;
using System.Text.RegularExpressions;
using Common.SharedObject;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using NLog;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;

namespace Common.PageParsers
{
    public abstract class WebPageParser
    {
        protected static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());
        protected HtmlNode PageResult;
        protected ContributionMoviesProvider Provider;
        public abstract void Parse();
        protected abstract void WaitAllThingsLoaded(IWebDriver driver);

        protected virtual void LoadPage(IWebDriver driver, string ulr)
        {
            driver.Url = ulr;
            WaitAllThingsLoaded(driver);
            SetPageResult(driver);
        }

        protected void SetPageResult(IWebDriver driver)
        {
            var loadedWebDocument = new HtmlDocument();
            // Appends </tr> after each row whose content runs up to the next <tr>, </tbody> or
            // </table> without a closing tag, so that unclosed rows are closed before parsing.
            var pageSource = Regex.Replace(driver.PageSource, "<tr[^>]*>(?:(?!</?tr>|</tbody>|</table>).)*?(?=<tr[^>]*>|</tbody>|</table>)", "$&</tr>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            loadedWebDocument.LoadHtml(pageSource);
            if (loadedWebDocument.DocumentNode is null)
                return;
            loadedWebDocument.DocumentNode.SelectSingleNode("//body");
            PageResult = loadedWebDocument.DocumentNode;
        }

        protected void WaitAllThingsLoaded(IWebDriver driver, string xpath)
        {
            var by = By.XPath(xpath);
            try
            {
                // Waits up to 20 seconds for the XPath to match; a timeout is logged rather than
                // thrown, so loading goes on with whatever has rendered.
                new WebDriverWait(driver, TimeSpan.FromSeconds(20)).Until(ExpectedConditions.ElementExists(by));
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }
    }
}
