/*
 * Checks a generated XBRL instance for structural errors, collecting each problem as an
 * ErrorResult in ErrorList. ValidateInstanceDoc first walks all contexts, checking their period,
 * entity and dimension members and recording their ids, then all units, then all facts. That order
 * matters because each fact's context and unit references are looked up among ids already
 * gathered. After the facts, ids that are referenced but not defined, or defined but not
 * referenced, are reported as redundant, and the call returns false whenever ErrorList holds any
 * entry.
 */
using System;
using System.Collections.Generic;
using TaxonomyLoader;
using ZenvaNia.Classes;
using ZenvaNia;
using System.Linq;


namespace iFile.Package.InsGen
{
    public class ValidateInstance
    {
        /// <summary>
        /// Used to look up each fact's taxonomy element for its period type and data type.
        /// </summary>
        TaxonomyManaging txm = new TaxonomyManaging();
        /// <summary>
        /// Shared output of every check; the private methods add to it and nothing here clears it,
        /// so entries from an earlier call on the same object remain and also make later calls
        /// return false.
        /// </summary>
        public List<ErrorResult> ErrorList = new List<ErrorResult>();
        /// <summary>
        /// Context and unit ids defined in the instance, and the references facts make to them;
        /// none of these lists is cleared either, so they also carry over between calls on one
        /// object.
        /// </summary>
        private List<string> _contxtIds = new List<string>();
        private List<string> _contxtRefForEle = new List<string>();
        private List<string> _unitIds = new List<string>();
        private List<string> _unitRefForEle = new List<string>();

        public bool ValidateInstanceDoc(InstanceData insData)
        {
            bool status = true;
            //ReadContext...
            foreach (InstanceContext contxt in insData.insCtxs)
            {
                // Duplicate context ids are collapsed after each add, so the list holds each id
                // once.
                _contxtIds.Add(contxt.Id);
                _contxtIds = _contxtIds.Distinct().ToList();

                ValidatePeriod(contxt);
                ValidateEntity(contxt);
                ValidateSegmentScenario(contxt);

            }

            //ReadUnits...
            foreach (InstanceUnit unit in insData.insUns)
            {
                _unitIds.Add(unit.Id);
                _unitIds = _unitIds.Distinct().ToList();
                ValidateUnit(unit);
            }

            //ReadElements...
            foreach (InstanceElement prEle in insData.insEls)
            {
                // References are kept with duplicates and nulls; Except reduces them to distinct
                // values later.
                _contxtRefForEle.Add(prEle.contextRef);
                _unitRefForEle.Add(prEle.unitRef);

                //To avoid xml exceptions..
                if (String.IsNullOrEmpty(prEle.contextRef))
                {
                    // A fact with no context reference gets a Missing Context error here and is
                    // still checked against the context ids below, so it can also be reported as
                    // undefined.
                    ElementLink elLink1 = new ElementLink()
                    {
                        CellReference = String.Empty,
                        SheetName = String.Empty,
                        LinkText = "ContextRef attribute is missing."
                    };
                    ErrorElement errEl1 = new ErrorElement()
                    {
                        ElementId = prEle.Element,
                        ElementContext = String.Empty,
                        ElementValue = prEle.value,
                        IsPrecondElement = false
                    };
                    errEl1.ElementLinks.Add(elLink1);
                    ErrorResult errorRes1 = new ErrorResult()
                    {
                        ErrorId = "XBRL Error",
                        DispRuleId = "XBRL Error",
                        ErrorType = "Error",
                        ErrorMessage = "Missing Context",
                        ErrorQuest = String.Empty,
                        ExtendedLink = String.Empty
                    };
                    errorRes1.Elements.Add(errEl1);
                    ErrorList.Add(errorRes1);
                }

                // The element's period type drives the context-name check and its data type
                // decides whether a unit is needed.
                XsdElement xsdEle = txm.GetElementDetailByHref(prEle.ElementHref);
                ValidatePeriodType(prEle, xsdEle.PeriodType);

                if (xsdEle.Type == "http://www.xbrl.org/2003/instance:decimalItemType")
                {
                    ValidateDecimalType(prEle);
                }

                bool contextIdMatch = false;

                // All contexts were read before any fact, so this search covers every context in
                // the instance.
                foreach (string str in _contxtIds)
                {
                    if (str == prEle.contextRef)
                    {
                        contextIdMatch = true;
                        break;
                    }
                }
                if (!contextIdMatch)
                {
                    ElementLink elLink = new ElementLink()
                    {
                        CellReference = String.Empty,
                        SheetName = String.Empty,
                        LinkText = "ContextRef for this Element is not defined."
                    };
                    ErrorElement errEl = new ErrorElement()
                    {
                        ElementId = prEle.Element,
                        ElementContext = prEle.contextRef,
                        ElementValue = prEle.value,
                        IsPrecondElement = false
                    };
                    errEl.ElementLinks.Add(elLink);
                    ErrorResult errorRes = new ErrorResult()
                    {
                        ErrorId = "XBRL Error",
                        DispRuleId = "XBRL Error",
                        ErrorType = "Error",
                        ErrorMessage = "Undefined Context",
                        ErrorQuest = String.Empty,
                        ExtendedLink = String.Empty
                    };
                    errorRes.Elements.Add(errEl);
                    ErrorList.Add(errorRes);

                }

                bool unitRefMatch = false;

                // A null unitRef matches no unit with a real id, so facts without a unit fail this
                // search but are reported only if their type needs a unit.
                foreach (string str in _unitIds)
                {
                    if (str == prEle.unitRef)
                    {
                        unitRefMatch = true;
                        break;
                    }
                }

                // Only known types that are not boolean, string, date or date-time need a unit, so
                // numeric facts are checked; a fact of an unknown type is never checked for its
                // unit.
                if (XbrlType.IsKnownXbrlType(xsdEle.Type))
                {
                    if (xsdEle.Type != "http://www.xbrl.org/2003/instance:booleanItemType" &&
                        !XbrlType.IsStringType(xsdEle.Type) &&
                       xsdEle.Type != "http://www.xbrl.org/2003/instance:dateItemType" &&
                       xsdEle.Type != "http://www.xbrl.org/2003/instance:dateTimeItemType")
                    {
                        if (!unitRefMatch)
                        {
                            ElementLink elLink = new ElementLink()
                            {
                                CellReference = String.Empty,
                                SheetName = String.Empty,
                                LinkText = "Unit '" + prEle.unitRef + "' for this Element is not defined."
                            };
                            ErrorElement errEl = new ErrorElement()
                            {
                                ElementId = prEle.Element,
                                ElementContext = prEle.contextRef,
                                ElementValue = prEle.value,
                                IsPrecondElement = false
                            };
                            errEl.ElementLinks.Add(elLink);
                            ErrorResult errorRes = new ErrorResult()
                            {
                                ErrorId = "XBRL Error",
                                DispRuleId = "XBRL Error",
                                ErrorType = "Error",
                                ErrorMessage = "Undefined Unit",
                                ErrorQuest = String.Empty,
                                ExtendedLink = String.Empty
                            };
                            errorRes.Elements.Add(errEl);
                            ErrorList.Add(errorRes);

                        }
                    }
                }
            }

            // Symmetric difference of referenced and defined context ids: with contexts c1 and c2
            // and facts referring to c1 and c3, both c3 (undefined) and c2 (unused) are reported
            // as redundant.
            List<string> redContextIds = (_contxtRefForEle.Except(_contxtIds)).Concat(_contxtIds.Except(_contxtRefForEle)).ToList();
            foreach (string contextId in redContextIds)
            {
                ErrorResult errorRes = new ErrorResult()
                {
                    ErrorId = "XBRL Error",
                    DispRuleId = "XBRL Error",
                    ErrorType = "Error",
                    ErrorMessage = "Redundant Context '" + contextId + "' in Instance",
                    ErrorQuest = String.Empty,
                    ExtendedLink = String.Empty
                };
                ErrorList.Add(errorRes);
            }

           
            List<string> redUnitIds = (_unitRefForEle.Except(_unitIds)).Concat(_unitIds.Except(_unitRefForEle)).ToList();
            foreach (string unitId in redUnitIds)
            {
                // Facts without a unit add null references, which would otherwise show up here as
                // redundant units.
                if (unitId != null)
                {
                    ErrorResult errorRes = new ErrorResult()
                    {
                        ErrorId = "XBRL Error",
                        DispRuleId = "XBRL Error",
                        ErrorType = "Error",
                        ErrorMessage = "Redundant Unit '" + unitId + "' in Instance",
                        ErrorQuest = String.Empty,
                        ExtendedLink = String.Empty
                    };
                    ErrorList.Add(errorRes);
                }
            }

            // The result reflects everything in ErrorList, not only what this call added.
            if (ErrorList.Count > 0)
            {
                status = false;
            }

            return status;
        }


        private void ValidateDecimalType(InstanceElement prEle)
        {
        }

        /// <summary>
        /// Context ids are judged by their naming: one containing fromto_ is taken as a duration
        /// context and one containing asof_ as an instant context. An instant element in a fromto_
        /// context, or a duration element in an asof_ context, is a mismatch; ids with neither
        /// marker, and null ids, pass.
        /// </summary>
        private void ValidatePeriodType(InstanceElement prEle, string periodType)
        {
            if (periodType == "instant")
            {
                if (prEle.contextRef != null && prEle.contextRef.Contains("fromto_"))
                {
                    ElementLink elLink = new ElementLink()
                    {
                        CellReference = String.Empty,
                        SheetName = String.Empty,
                        LinkText = "Element is defined with Instant, but used with Non Instant context."
                    };
                    ErrorElement errEl = new ErrorElement()
                    {
                        ElementId = prEle.Element,
                        ElementContext = prEle.contextRef,
                        ElementValue = prEle.value,
                        IsPrecondElement = false
                    };
                    errEl.ElementLinks.Add(elLink);
                    ErrorResult errorRes = new ErrorResult()
                    {
                        ErrorId = "XBRL Error",
                        DispRuleId = "XBRL Error",
                        ErrorType = "Error",
                        ErrorMessage = "Context Period type Mismatch",
                        ErrorQuest = String.Empty,
                        ExtendedLink = String.Empty
                    };
                    errorRes.Elements.Add(errEl);
                    ErrorList.Add(errorRes);
                }
            }

            if (periodType == "duration")
            {
                if (prEle.contextRef != null && prEle.contextRef.Contains("asof_"))
                {
                    ElementLink elLink = new ElementLink()
                    {
                        CellReference = String.Empty,
                        SheetName = String.Empty,
                        LinkText = "Element is defined with Duration, but used with Non Duration context."
                    };
                    ErrorElement errEl = new ErrorElement()
                    {
                        ElementId = prEle.Element,
                        ElementContext = prEle.contextRef,
                        ElementValue = prEle.value,
                        IsPrecondElement = false
                    };
                    errEl.ElementLinks.Add(elLink);
                    ErrorResult errorRes = new ErrorResult()
                    {
                        ErrorId = "XBRL Error",
                        DispRuleId = "XBRL Error",
                        ErrorType = "Error",
                        ErrorMessage = "Context Period type Mismatch",
                        ErrorQuest = String.Empty,
                        ExtendedLink = String.Empty
                    }; ;
                    errorRes.Elements.Add(errEl);
                    ErrorList.Add(errorRes);

                }
            }
        }

        /// <summary>
        /// Units whose id contains PerShare must have a denominator; any other unit must have a
        /// Measure. Both failures give the same message.
        /// </summary>
        private void ValidateUnit(InstanceUnit unit)
        {
            if (unit.Id.Contains("PerShare"))
            {
                if (String.IsNullOrEmpty(unit.UnitDenominator))
                {
                    ErrorResult errorRes = new ErrorResult()
                    {
                        ErrorId = "XBRL Error",
                        DispRuleId = "XBRL Error",
                        ErrorType = "Error",
                        ErrorMessage = "Invalid Unit: '" + unit.Id + "' has invalid child node in Unit node.",
                        ErrorQuest = String.Empty,
                        ExtendedLink = String.Empty
                    };
                    ErrorList.Add(errorRes);
                }
            }
            else
            {
                if (String.IsNullOrEmpty(unit.Measure))
                {
                    ErrorResult errorRes = new ErrorResult()
                    {
                        ErrorId = "XBRL Error",
                        DispRuleId = "XBRL Error",
                        ErrorType = "Error",
                        ErrorMessage = "Invalid Unit: '" + unit.Id + "' has invalid child node in Unit node.",
                        ErrorQuest = String.Empty,
                        ExtendedLink = String.Empty
                    };
                    ErrorList.Add(errorRes);
                }
            }
        }

        /// <summary>
        /// Only explicit members without a typed domain are checked: each needs both a dimension
        /// and a domain prefix, and the message names the scenario or segment node according to
        /// isScenario. One error is added per faulty member.
        /// </summary>
        private void ValidateSegmentScenario(InstanceContext contxt)
        {
            foreach (ExplicitMember exMem in contxt.explicitMembers)
            {
                if (String.IsNullOrEmpty(exMem.TypedDomian))
                {
                    if (String.IsNullOrEmpty(exMem.prefixDimension) || String.IsNullOrEmpty(exMem.prefixDomain))
                    {
                        if (exMem.isScenario)
                        {
                            ErrorResult errorRes = new ErrorResult()
                            {
                                ErrorId = "XBRL Error",
                                DispRuleId = "XBRL Error",
                                ErrorType = "Error",
                                ErrorMessage = "Invalid Context: '" + contxt.Id + "' has invalid child node in scenario node.",
                                ErrorQuest = String.Empty,
                                ExtendedLink = String.Empty
                            };
                            ErrorList.Add(errorRes);

                        }
                        else
                        {
                            ErrorResult errorRes = new ErrorResult()
                            {
                                ErrorId = "XBRL Error",
                                DispRuleId = "XBRL Error",
                                ErrorType = "Error",
                                ErrorMessage = "Invalid Context: '" + contxt.Id + "' has invalid child node in segment node.",
                                ErrorQuest = String.Empty,
                                ExtendedLink = String.Empty
                            };
                            ErrorList.Add(errorRes);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A context with a null or empty entity identifier is reported; the scheme is not checked.
        /// </summary>
        private void ValidateEntity(InstanceContext contxt)
        {
            if (String.IsNullOrEmpty(contxt.EntityIdentifier))
            {
                ErrorResult errorRes = new ErrorResult()
                {
                    ErrorId = "XBRL Error",
                    DispRuleId = "XBRL Error",
                    ErrorType = "Error",
                    ErrorMessage = "Invalid Context: ContextId '" + contxt.Id + "' does not have the Identifier value in entity node.",
                    ErrorQuest = String.Empty,
                    ExtendedLink = String.Empty
                };
                ErrorList.Add(errorRes);
            }
        }

        /// <summary>
        /// Only duration contexts with both dates set are compared; an end date before the start
        /// date is an error, equal dates pass, and instant contexts and unset (MinValue) dates are
        /// not checked.
        /// </summary>
        private void ValidatePeriod(InstanceContext contxt)
        {
            if (!contxt.IsInstant)
            {
                if (contxt.PeriodStartDate != DateTime.MinValue && contxt.PeriodEndDate != DateTime.MinValue)
                {
                    if (contxt.PeriodEndDate < contxt.PeriodStartDate)
                    {
                        ErrorResult errorRes = new ErrorResult()
                        {
                            ErrorId = "XBRL Error",
                            DispRuleId = "XBRL Error",
                            ErrorType = "Error",
                            ErrorMessage = "Invalid Context: ContextId '" + contxt.Id + "' period end date is less than period start date.",
                            ErrorQuest = String.Empty,
                            ExtendedLink = String.Empty
                        };
                        ErrorList.Add(errorRes);
                    }
                }
            }

        }
    }

}
