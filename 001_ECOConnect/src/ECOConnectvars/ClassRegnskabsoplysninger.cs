/*
 * Holds one agreement-and-company record as a tree of property-only types with no logic.
 * RootObject is the root. It links an AgreementType, a User with its own nested Language, Company
 * contact and identification strings, BankInformation, an Application with its RequiredRoles,
 * Settings holding the base currency, and a list of Modules. Every value is set through public
 * setters, and nothing checks or links the numbers across objects.
 */
using System.Collections.Generic;

namespace ECOConnectvars

{
    public class ClassRegnskabsoplysninger
    {
        public class AgreementType
        {
            public int AgreementTypeNumber { get; set; }
            public string Name { get; set; }
        }

        public class Language
        {
            public int LanguageNumber { get; set; }
            public string Name { get; set; }
            public string Culture { get; set; }
            public string Self { get; set; }
        }

        /// <summary>
        /// AgreementNumber appears both here and on RootObject. The two are separate fields, and
        /// nothing keeps them equal.
        /// </summary>
        public class User
        {
            public string LoginId { get; set; }
            public string Email { get; set; }
            public string Name { get; set; }
            public Language Language { get; set; }
            public int AgreementNumber { get; set; }
        }

        public class Company
        {
            public string AddressLine1 { get; set; }
            public string AddressLine2 { get; set; }
            public string Zip { get; set; }
            public string City { get; set; }
            public string Name { get; set; }
            public string PhoneNumber { get; set; }
            public string FaxNumber { get; set; }
            public string Attention { get; set; }
            public string Website { get; set; }
            public string Email { get; set; }
            public string CompanyIdentificationNumber { get; set; }
            public string VatNumber { get; set; }
        }

        public class BankInformation
        {
            public string BankName { get; set; }
            public string SwiftCode { get; set; }
            public string IbanNumber { get; set; }
            public string BankSortCode { get; set; }
            public string BankAccountNumber { get; set; }
        }

        public class RequiredRole
        {
            public int RoleNumber { get; set; }
            public string Name { get; set; }
            public string Self { get; set; }
        }

        public class Application
        {
            public int AppNumber { get; set; }
            public string Name { get; set; }
            public string AppPublicToken { get; set; }
            public string Created { get; set; }
            /// <summary>
            /// Stays null until assigned. Callers must check it before enumerating, because an
            /// unset list is null rather than empty.
            /// </summary>
            public List<RequiredRole> RequiredRoles { get; set; }
            public string Self { get; set; }
        }

        public class Settings
        {
            public string BaseCurrency { get; set; }
        }

        public class Module
        {
            public int ModuleNumber { get; set; }
            public string Name { get; set; }
            public string Self { get; set; }
        }

        /// <summary>
        /// Unset reference members such as Company or Application stay null, and unset ints stay 0.
        /// Reading a nested value like Company.Name therefore needs a null check first.
        /// </summary>
        public class RootObject
        {
            public int AgreementNumber { get; set; }
            public AgreementType AgreementType { get; set; }
            public string UserName { get; set; }
            /// <summary>
            /// SignupDate is kept as a raw string, and so is Application.Created. No date parsing
            /// or format check happens here.
            /// </summary>
            public string SignupDate { get; set; }
            public User User { get; set; }
            public Company Company { get; set; }
            public BankInformation BankInformation { get; set; }
            public Application Application { get; set; }
            public Settings Settings { get; set; }
            public string CompanyAffiliation { get; set; }
            /// <summary>
            /// Like RequiredRoles, it is null rather than an empty list when never assigned.
            /// </summary>
            public List<Module> Modules { get; set; }
            public string Self { get; set; }
        }
    }
}
