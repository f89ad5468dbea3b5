using System;
using Common.Datas;
using Common.SharedObject.Cinemas;
using Xunit;

namespace Common.Tests.Datas
{
    public class Smoke
    {
        [Fact]
        public void Roundtrip()
        {
            var link = "m-" + Guid.NewGuid();
            MongoContext.Instance.CinemaFactory.Add(new Cinema { Link = link, Name = "A", ReleaseDate = DateTime.Now });
            var c = MongoContext.Instance.CinemaFactory.GetCinemaByUrl(link);
            Assert.Equal("A", c.Name);
            c.Name = "B";
            MongoContext.Instance.CinemaFactory.Add(c);
            Assert.Equal("B", MongoContext.Instance.CinemaFactory.GetCinemaByUrl(link).Name);
            Assert.True(MongoContext.Instance.CinemaFactory.GetItems().Count > 0);
        }
    }
}
