/*
 * Writes a sentence for news that touches one of the user's favourite movie tags, and marks the
 * news at level 2. It overrides the intro to use "évoque" wording instead of "parle de".
 */
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using System;
using System.Linq;

namespace Common.ENews
{
    public class UserNewsSentenceTagFactory : UserNewsSentenceFactory
    {
        private ElementLiked _tag;

        public UserNewsSentenceTagFactory(UserNewsTracked news, ElementLiked element, string text) : base(news, text)
        {
            _tag = element;
        }

        public override void Buid()
        {
            base.Buid();
            if (IsRepeat())
            {
                return;
            }
            TextBuild += (Utility.IsNullOrEmpty(Text) ? "on " : "On ");
            TextBuild += $" {TextIntro} le thème de '{_tag.Name}' (un de vos thèmes favoris). ";
            News.Mark(2);
        }

        protected override void SetTextIntro()
        {
            // The spaced " évoque " matches an earlier sentence from this factory. For example,
            // the first tag sentence gets " évoque " and any later one gets " évoque aussi".
            if (Text.Contains(" évoque "))
            {
                TextIntro = " évoque aussi";
                return;
            }
            if (Text.Contains(" évoque aussi"))
            {
                TextIntro = " évoque également";
                return;
            }
            TextIntro = " évoque ";
        }

        protected override bool IsRepeat()
        {
            // Only the tag name is checked, so a tag already named in the summary gets no second
            // sentence.
            return Text.Contains(_tag.Name);
        }
    }
}
