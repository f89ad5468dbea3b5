/*
 * Fills in a conversation user's display name and photo according to the provider the conversation
 * came from.
 */
using System;
using Common.SharedObject.Conversations;
using FacebookHttpLib;
using Random = System.Random;

namespace Common.Datas.CollectionFactories
{
    public class UserConversationCompletor
    {
        private readonly UserConversations _user;
        private readonly ProviderConversationType _type;

        public UserConversationCompletor(UserConversations user, ProviderConversationType type)
        {
            _user = user;
            _type = type;
        }

        public void Complete()
        {
            switch (_type)
            {
                case ProviderConversationType.Facebook:
                    // A Facebook user's name is the profile's first and last names joined by a
                    // space, and the profile picture becomes the photo.
                    var profile = new FacebookApiHandler().GetFacebookProfile(_user.GetSenderId());
                    
                    
                    _user.Name = $"{profile.FirstName} {profile.LastName}";
                    _user.Photo = profile.ProfilePic;
                    
                    break;
                case ProviderConversationType.MicrosoftEmulator:
                    
                    // An emulator user gets a placeholder name with a random number from 1 to 99,
                    // because Next's upper bound is exclusive, plus a fixed image URL.
                    _user.Name = $"User {new Random().Next(1,100)}";
                    _user.Photo = "http://bot.service.example/Images/profile.photo.png";
                    break;
                // Skype, Test and None leave the user unchanged, and any other enum value throws.
                case ProviderConversationType.Skype:
                    break;
                case ProviderConversationType.Test:
                    break;
                case ProviderConversationType.None:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(_type), _type, null);
            }
        }
    }
}
