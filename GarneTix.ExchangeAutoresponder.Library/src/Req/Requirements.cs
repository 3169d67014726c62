/*
 * Holds a list of requirements and whether all or any must hold; Items starts empty and MatchType
 * starts as ALL, the zero value.
 */
using System;
using System.Collections.Generic;
using GarneTix.LibraryCommon;
using GarneTix.ExchangeAutoresponder.Library;

namespace GarneTix.ExchangeAutoresponder.Library.Req
{
    public enum RequirementType
    {
        CONDITION, EXCEPTION
    }
    [Serializable]
    public class Requirements
    {        
        public List<IRequirement> Items { get; set; }
        public RequirementsMatchType MatchType { get; set; }
        public Requirements()
        {            
            this.Items = new List<IRequirement>();
        }
    }
}
