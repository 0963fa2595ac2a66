/*
 * Tracks mail send limits and pacing per recipient domain. Each method looks for a Domains entry
 * matching the domain case-insensitively. When none matches, it falls back to the class's own
 * DomainSendLimit, MinSendInterval and LastSendDate, so every unlisted domain shares one limit and
 * one last-send time. A caller checks IsReadyForSend, sends, then records the send with
 * UpdateLastSendDate. Changes stay in memory; nothing here saves them.
 */
using CALRIBEX.ASF.Config.Attribute;
using CALRIBEX.ASF.Net.Mail;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config.Messaging
{
    public class SendLimitConfiguration
    {
        public SendLimitConfiguration()
        {
            this.Domains = new List<DomainSendLimitConfiguration>();
        }

        [XmlAttribute("domainsendlimit")]
        public int DomainSendLimit { get; set; }

        [XmlAttribute("lastsenddate")]
        public DateTime LastSendDate { get; set; }

        [XmlAttribute("minsendinterval")]
        public int MinSendInterval { get; set; }

        [XmlArray("domains")]
        [XmlArrayItem("domain")]
        public List<DomainSendLimitConfiguration> Domains { get; set; }

        /// <summary>
        /// Matching here ignores case, as the lookups below do.
        /// </summary>
        public void SetSendLimit(String domain, int amount)
        {
            // Takes a bare domain, not an address. A new entry starts with MinSendInterval 0 and
            // the minimum LastSendDate, so it is ready for sending at once; only its Limit is set.
            DomainSendLimitConfiguration domainConfig = this.Domains.Where(i => String.Equals(i.Domain, domain, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            if(domainConfig == null)
            {
                domainConfig = new DomainSendLimitConfiguration();
                domainConfig.Domain = domain;
                Domains.Add(domainConfig);
            }
            domainConfig.Limit = amount;
        }

        public Int32 GetSendLimit(String emailAddress)
        {
            // The domain is taken from the address; a domain without an entry gets the global
            // DomainSendLimit.
            String domain = MailService.GetDomain(emailAddress);
            DomainSendLimitConfiguration domainConfig = this.Domains.Where(i => String.Equals(i.Domain, domain, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            if(domainConfig != null)
            {
                return domainConfig.Limit;
            }
            else
            {
                return this.DomainSendLimit;
            }
        }

        public Boolean IsReadyForSend(String emailAddress)
        {
            String domain = MailService.GetDomain(emailAddress);
            DomainSendLimitConfiguration domainConfig = this.Domains.Where(i => String.Equals(i.Domain, domain, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            if(domainConfig != null)
            {
                // Ready only once strictly more than MinSendInterval seconds have passed, compared
                // with local DateTime.Now: a last send at 10:00:00 with an interval of 30 becomes
                // ready just after 10:00:30.
                return domainConfig.LastSendDate.AddSeconds(domainConfig.MinSendInterval) < DateTime.Now;
            }
            else
            {
                return LastSendDate.AddSeconds(MinSendInterval) < DateTime.Now;
            }
        }

        public void UpdateLastSendDate(DateTime date, String domain)
        {
            // Accepts either a domain or a full address; null or empty is ignored, and anything
            // containing '@' is reduced to its domain first.
            if(String.IsNullOrEmpty(domain))
            {
                return;
            }
            if(domain.Contains('@'))
            {
                domain = MailService.GetDomain(domain);
            }
            DomainSendLimitConfiguration domainConfig = this.Domains.Where(i => String.Equals(i.Domain, domain, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            if (domainConfig != null)
            {
                domainConfig.LastSendDate = date;
            }
            else
            {
                // An unlisted domain updates the shared global time, which then delays every other
                // unlisted domain too.
                this.LastSendDate = date;
            }
        }
    } 

    /// <summary>
    /// A per-domain override with its own limit, pacing interval in seconds and last send time, all
    /// stored as attributes of a &lt;domain&gt; item.
    /// </summary>
    public class DomainSendLimitConfiguration
    {
        [XmlAttribute("limit")]
        public int Limit { get; set; }

        [XmlAttribute("domain")]
        public String Domain { get; set; }

        [XmlAttribute("lastsenddate")]
        public DateTime LastSendDate { get; set; }

        [XmlAttribute("minsendinterval")]
        public int MinSendInterval { get; set; }
    }
}
