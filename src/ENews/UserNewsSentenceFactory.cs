/*
 * Base for the sentence factories. It holds the tracked news and the summary written so far, and
 * Buid sets the verb phrase from what Text already contains. Subclasses call base.Buid first, then
 * check IsRepeat, then append to TextBuild.
 */
using System;
using System.Linq;

namespace Common.ENews
{
    public abstract class UserNewsSentenceFactory
    {
        protected readonly UserNewsTracked News;
        protected string Text { get; set; }
        public string TextBuild { get; set; }
        protected string TextIntro { get; set; }

        protected UserNewsSentenceFactory(UserNewsTracked news, string text)
        {
            News = news;
            Text = text;
        }

        public virtual void Buid()
        {
            SetTextIntro();
        }

        protected virtual void SetTextIntro()
        {
            // "parle de " is tested first, so the second check matches only when "parle aussi de "
            // appears without "parle de ".
            if (Text.Contains("parle de "))
            {
                TextIntro = " parle aussi";
                return;
            }
            if (Text.Contains("parle aussi de "))
            {
                TextIntro = "parle également de";
                return;
            }
            TextIntro = "parle de";
        }

        protected abstract bool IsRepeat();
    }
}
