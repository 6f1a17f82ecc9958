using System;
using System.Configuration;
using System.Web.Security;
using FenviTec.Common.UI.Security;
using FenviTec.Publisher.Data.Entities;

namespace FenviTec.Publisher.Data.Managers
{
    /// <summary>
    /// People and their sign-in data. Person is the person last selected, inserted or handed in;
    /// the Set and Increment calls work on it.
    /// </summary>
    public class EmPeople : EmBase<People, PeoplePerson>
    {
        public const string DefaultRole = "User";
        private const int SeedLength = 16;

        public EmPeople()
        {
            OrdinalFieldName = "Name";
        }

        public EmPeople(PeoplePerson person) : this()
        {
            Person = person;
        }

        public PeoplePerson Person { get; set; }

        public override PeoplePerson SelectChildById(int id)
        {
            return Person = base.SelectChildById(id);
        }

        public PeoplePerson SelectPersonById(int id)
        {
            return SelectChildById(id);
        }

        public PeoplePerson SelectPersonBySessionGuid(string sessionGuid)
        {
            return string.IsNullOrEmpty(sessionGuid) ? null : SelectChildBy("SessionGUID", sessionGuid);
        }

        /// <summary>
        /// The person whose user name, else e-mail, else mobile number is the given name.
        /// </summary>
        public PeoplePerson SelectPersonByUsernameEmailMobile(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                Person = SelectChildBy("Username", name) ?? SelectChildBy("Email", name) ?? SelectChildBy("MobileNo", name);
            }
            if (Person == null)
            {
                Message = "The user name, e-mail or mobile number is not known.";
            }
            return Person;
        }

        /// <summary>
        /// Stores the new person with the password's hash, the default role when it has none
        /// and today as its registration date. Returns the new ID, or 0.
        /// </summary>
        public int InsertPerson(PeoplePerson person, string password)
        {
            Person = person;
            person.Roles = string.IsNullOrEmpty(person.Roles) ? DefaultRole : person.Roles;
            person.RegisteredWebsite = person.RegisteredWebsite ?? "/";
            person.RegisteredDateTime = DateTime.UtcNow;
            HashPassword(password);
            person.ID = Insert(person);
            return person.ID;
        }

        /// <summary>
        /// Stores the person; the password too, when one is given. Returns the ID, or 0.
        /// </summary>
        public int UpdatePerson(PeoplePerson person, string password)
        {
            Person = person;
            if (!string.IsNullOrEmpty(password))
            {
                HashPassword(password);
            }
            return Update(person);
        }

        public bool SetPin(string pin)
        {
            Person.Pin = pin;
            return Update(Person) > 0;
        }

        public bool SetPassword(string password)
        {
            HashPassword(password);
            return Update(Person) > 0;
        }

        public bool SetPasswordCheckOld(string oldPassword, string password)
        {
            if (Person == null || Hash(Person.Seed, oldPassword) != Person.Password)
            {
                Message = "The old password does not match.";
                return false;
            }
            return SetPassword(password);
        }

        public void IncrementNoTimesLoggedIn()
        {
            Person.NoTimesLoggedIn++;
            Update(Person);
        }

        /// <summary>
        /// A new seed, and the hash of the seed and the lowercased password, as
        /// Authentication.AuthenticatePerson checks it.
        /// </summary>
        private void HashPassword(string password)
        {
            Person.Seed = Seed.GetSeed(SeedLength);
            Person.Password = Hash(Person.Seed, password);
        }

        private static string Hash(string seed, string password)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(seed + (password ?? string.Empty).ToLower(), ConfigurationManager.AppSettings["Hash_Algorithm"]);
        }
    }
}
