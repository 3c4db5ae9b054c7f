/*
 * Holds psSymbolHIW objects and answers summary questions about them as a group, with one family
 * of query methods per kind of summary and one method per text field of the items: part number,
 * enterprise code, catalog code, quantity, options, description, and the tag, iText and conn
 * fields. Numeric fields are summed up in two ways. One is a three-slot array of smallest value,
 * midpoint and largest value. The other is a single string that holds the shared value when all
 * items agree and "Varies" otherwise. Text fields follow the same shared-value-or-Varies rule, and
 * the invisibility checks report whether every item has a field hidden. Items go in through Add
 * and come out through Item or the query methods. Each query walks the inherited List from index 0
 * upward, keeps no state between calls and reflects the list as it is at the moment of the call,
 * so no call order is needed.
 */
namespace psAcCommon
{
    /// <summary>
    /// CollectionBase supplies the storage along with Count, Clear and RemoveAt. This class adds
    /// only the typed Add and Item and the aggregate queries, and every query casts each stored
    /// element to psSymbolHIW, so an object of another type placed in the list through its IList
    /// interface makes that cast throw InvalidCastException.
    /// </summary>
    public class psSymbolHITCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Appends the item at the end of the inherited list, so Item(Count - 1) returns it right
        /// after the call. The same object may be added more than once and then counts once per
        /// copy in every summary; CollectionBase's default validation throws ArgumentNullException
        /// for null.
        /// </summary>
        public void Add(psSymbolHIW ps)
        {
            this.List.Add(ps);
        }
        /// <summary>
        /// Returns the element at position Index in insertion order, cast back to psSymbolHIW. The
        /// inherited list throws ArgumentOutOfRangeException when Index is negative or not less
        /// than Count.
        /// </summary>
        public psSymbolHIW Item(int Index)
        {
            return (psSymbolHIW)this.List[Index];
        }

        /// <summary>
        /// Scans partNumberHeight once over all items and returns { minimum, midpoint, maximum }.
        /// For heights 3.0, 1.0 and 4.0 the result is { 1.0, 2.5, 4.0 }: the middle slot is (1.0 +
        /// 4.0) / 2, not the average of all three items, which would be about 2.667.
        /// </summary>
        public double[] getPartNumbersHeights()
        {
            // A new double array starts as zeros, so an empty collection skips the loop and
            // returns { 0, 0, 0 }, which looks the same as a collection whose heights are all
            // zero.
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                // The first item seeds both ends of the range, so no starting sentinel such as
                // double.MaxValue is needed. A single item gives a minimum, midpoint and maximum
                // that all equal its height.
                if (i == 0)
                {
                    h[0] = ps.partNumberHeight;
                    h[2] = ps.partNumberHeight;
                }
                else if (ps.partNumberHeight < h[0])
                {
                    // h[0] never exceeds h[2], so a value below the minimum cannot also be above
                    // the maximum and the else-if chain loses nothing. A value equal to either end
                    // matches neither strict comparison and changes nothing.
                    h[0] = ps.partNumberHeight;
                }
                else if (ps.partNumberHeight > h[2])
                {
                    h[2] = ps.partNumberHeight;
                }
            }
            // The midpoint is computed once, after the loop, from the final ends. With items 2.0
            // and 2.0 it is 2.0, and with 0.5 and 1.5 it is 1.0.
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Runs the same one-pass scan over enterpriseCodeHeight. Items 2 and 6 give { 2, 4, 6 } in
        /// either order, because only the extremes matter and item order never changes the array.
        /// </summary>
        public double[] getEnterpriseCodesHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.enterpriseCodeHeight;
                    h[2] = ps.enterpriseCodeHeight;
                }
                else if (ps.enterpriseCodeHeight < h[0])
                {
                    h[0] = ps.enterpriseCodeHeight;
                }
                else if (ps.enterpriseCodeHeight > h[2])
                {
                    h[2] = ps.enterpriseCodeHeight;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans catalogCodeHeight. A single item of 1.75 yields { 1.75, 1.75, 1.75 }, since the
        /// seed sets both ends and the midpoint of equal ends is that same value.
        /// </summary>
        public double[] getCatalogCodesHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.catalogCodeHeight;
                    h[2] = ps.catalogCodeHeight;
                }
                else if (ps.catalogCodeHeight < h[0])
                {
                    h[0] = ps.catalogCodeHeight;
                }
                else if (ps.catalogCodeHeight > h[2])
                {
                    h[2] = ps.catalogCodeHeight;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans quantityHeight. Negative values are not filtered out, so heights -1 and 3 give {
        /// -1, 1, 3 }.
        /// </summary>
        public double[] getQuantitiesHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.quantityHeight;
                    h[2] = ps.quantityHeight;
                }
                else if (ps.quantityHeight < h[0])
                {
                    h[0] = ps.quantityHeight;
                }
                else if (ps.quantityHeight > h[2])
                {
                    h[2] = ps.quantityHeight;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans optionsHeight. Only the two extremes feed the middle slot, so items 1, 1, 1 and 5
        /// give { 1, 3, 5 } even though three of the four items sit at 1.
        /// </summary>
        public double[] getOptionsHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.optionsHeight;
                    h[2] = ps.optionsHeight;
                }
                else if (ps.optionsHeight < h[0])
                {
                    h[0] = ps.optionsHeight;
                }
                else if (ps.optionsHeight > h[2])
                {
                    h[2] = ps.optionsHeight;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans descriptionHeight. A later item equal to the current minimum or maximum leaves the
        /// array unchanged, so 2, 4, 2 gives { 2, 3, 4 }.
        /// </summary>
        public double[] getDescriptionsHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.descriptionHeight;
                    h[2] = ps.descriptionHeight;
                }
                else if (ps.descriptionHeight < h[0])
                {
                    h[0] = ps.descriptionHeight;
                }
                else if (ps.descriptionHeight > h[2])
                {
                    h[2] = ps.descriptionHeight;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans tag1Height. The items are only read, never written, so this method can be called
        /// any number of times without changing the collection.
        /// </summary>
        public double[] getTag1sHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.tag1Height;
                    h[2] = ps.tag1Height;
                }
                else if (ps.tag1Height < h[0])
                {
                    h[0] = ps.tag1Height;
                }
                else if (ps.tag1Height > h[2])
                {
                    h[2] = ps.tag1Height;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans tag2Height. Each call allocates and returns a new array, so a caller may change
        /// the result without affecting the collection or later calls.
        /// </summary>
        public double[] getTag2sHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.tag2Height;
                    h[2] = ps.tag2Height;
                }
                else if (ps.tag2Height < h[0])
                {
                    h[0] = ps.tag2Height;
                }
                else if (ps.tag2Height > h[2])
                {
                    h[2] = ps.tag2Height;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans tag3Height. A large value only widens the range, so 0.5 and 100 give { 0.5, 50.25,
        /// 100 }.
        /// </summary>
        public double[] getTag3sHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.tag3Height;
                    h[2] = ps.tag3Height;
                }
                else if (ps.tag3Height < h[0])
                {
                    h[0] = ps.tag3Height;
                }
                else if (ps.tag3Height > h[2])
                {
                    h[2] = ps.tag3Height;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans tag4Height. Every method of this family uses the same slot order, with h[0] the
        /// minimum, h[1] the midpoint and h[2] the maximum, so callers read the result by position.
        /// </summary>
        public double[] getTag4sHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.tag4Height;
                    h[2] = ps.tag4Height;
                }
                else if (ps.tag4Height < h[0])
                {
                    h[0] = ps.tag4Height;
                }
                else if (ps.tag4Height > h[2])
                {
                    h[2] = ps.tag4Height;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans tag5Height. For items 3, 2, 1 the first item sets both ends to 3; then 2 and then
        /// 1 each lower the minimum while the maximum stays 3, ending at { 1, 2, 3 }.
        /// </summary>
        public double[] getTag5sHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.tag5Height;
                    h[2] = ps.tag5Height;
                }
                else if (ps.tag5Height < h[0])
                {
                    h[0] = ps.tag5Height;
                }
                else if (ps.tag5Height > h[2])
                {
                    h[2] = ps.tag5Height;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans iText1Height. Zero heights take part like any other value, so 0 and 8 give { 0, 4,
        /// 8 }.
        /// </summary>
        public double[] getIText1sHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.iText1Height;
                    h[2] = ps.iText1Height;
                }
                else if (ps.iText1Height < h[0])
                {
                    h[0] = ps.iText1Height;
                }
                else if (ps.iText1Height > h[2])
                {
                    h[2] = ps.iText1Height;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans iText2Height. The loop visits each stored item once and nothing is cached, so the
        /// cost grows with Count on every call.
        /// </summary>
        public double[] getIText2sHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.iText2Height;
                    h[2] = ps.iText2Height;
                }
                else if (ps.iText2Height < h[0])
                {
                    h[0] = ps.iText2Height;
                }
                else if (ps.iText2Height > h[2])
                {
                    h[2] = ps.iText2Height;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans iText3Height. Items 1.5 and 2.5 give { 1.5, 2, 2.5 }, and adding a third item of 2
        /// changes nothing because it lies inside the range.
        /// </summary>
        public double[] getIText3sHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.iText3Height;
                    h[2] = ps.iText3Height;
                }
                else if (ps.iText3Height < h[0])
                {
                    h[0] = ps.iText3Height;
                }
                else if (ps.iText3Height > h[2])
                {
                    h[2] = ps.iText3Height;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans iText4Height. When all items share one height h the result is { h, h, h }; that is
        /// also the case where getIText4sHeightStringValue returns h as text instead of "Varies".
        /// </summary>
        public double[] getIText4sHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.iText4Height;
                    h[2] = ps.iText4Height;
                }
                else if (ps.iText4Height < h[0])
                {
                    h[0] = ps.iText4Height;
                }
                else if (ps.iText4Height > h[2])
                {
                    h[2] = ps.iText4Height;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans iText5Height. For items 4 then 10, the seed sets both ends to 4, the second item
        /// raises h[2] to 10, and h[1] then becomes 7.
        /// </summary>
        public double[] getIText5sHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.iText5Height;
                    h[2] = ps.iText5Height;
                }
                else if (ps.iText5Height < h[0])
                {
                    h[0] = ps.iText5Height;
                }
                else if (ps.iText5Height > h[2])
                {
                    h[2] = ps.iText5Height;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans iText6Height. Each element is cast to psSymbolHIW as it is read, so a stored
        /// object of another type throws InvalidCastException before any array is returned.
        /// </summary>
        public double[] getIText6sHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.iText6Height;
                    h[2] = ps.iText6Height;
                }
                else if (ps.iText6Height < h[0])
                {
                    h[0] = ps.iText6Height;
                }
                else if (ps.iText6Height > h[2])
                {
                    h[2] = ps.iText6Height;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans conn1Height. Items 6, 9 and 3 give { 3, 6, 9 }: 9 raises the maximum and 3 then
        /// lowers the minimum from 6.
        /// </summary>
        public double[] getConn1sHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.conn1Height;
                    h[2] = ps.conn1Height;
                }
                else if (ps.conn1Height < h[0])
                {
                    h[0] = ps.conn1Height;
                }
                else if (ps.conn1Height > h[2])
                {
                    h[2] = ps.conn1Height;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans conn2Height. Items 1 and 2 give { 1, 1.5, 2 }, so the midpoint need not equal the
        /// height of any item.
        /// </summary>
        public double[] getConn2sHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.conn2Height;
                    h[2] = ps.conn2Height;
                }
                else if (ps.conn2Height < h[0])
                {
                    h[0] = ps.conn2Height;
                }
                else if (ps.conn2Height > h[2])
                {
                    h[2] = ps.conn2Height;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans conn3Height. For an empty collection the loop body never runs and the zero-filled
        /// array comes back as { 0, 0, 0 }.
        /// </summary>
        public double[] getConn3sHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.conn3Height;
                    h[2] = ps.conn3Height;
                }
                else if (ps.conn3Height < h[0])
                {
                    h[0] = ps.conn3Height;
                }
                else if (ps.conn3Height > h[2])
                {
                    h[2] = ps.conn3Height;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans conn4Height. Items 7, 7 and 7 leave both ends at the seed value and return { 7, 7,
        /// 7 }.
        /// </summary>
        public double[] getConn4sHeights()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.conn4Height;
                    h[2] = ps.conn4Height;
                }
                else if (ps.conn4Height < h[0])
                {
                    h[0] = ps.conn4Height;
                }
                else if (ps.conn4Height > h[2])
                {
                    h[2] = ps.conn4Height;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Returns partNumberHeight as text when every item holds exactly the same value; at the
        /// first item that differs it returns the literal "Varies" and stops scanning. An empty
        /// collection returns "0" because dVal keeps its starting zero.
        /// </summary>
        public string getPartNumbersHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                // Takes the reference value from the first item. The comparison below also runs
                // for index 0, comparing that item with itself, which holds equal for ordinary
                // numbers and lets the scan go on.
                if (i == 0)
                    dVal = ps.partNumberHeight;
                // Equality is exact, with no tolerance, so 2.5 and 2.5000001 count as different
                // and produce "Varies".
                if (dVal != ps.partNumberHeight)
                    return "Varies";
            }
            // ToString without a format uses the current culture, so 2.5 may come back as "2.5" or
            // "2,5" depending on the thread's settings.
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared enterpriseCodeHeight as text or "Varies". For items 1.2, 1.2 and 1.3
        /// the third item ends the loop with "Varies"; for 1.2 and 1.2 the result is "1.2" in a
        /// culture that uses a dot.
        /// </summary>
        public string getEnterpriseCodesHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.enterpriseCodeHeight;
                if (dVal != ps.enterpriseCodeHeight)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared catalogCodeHeight as text or "Varies". The scan returns as soon as a
        /// mismatch is found, so items after the first difference are never read.
        /// </summary>
        public string getCatalogCodesHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.catalogCodeHeight;
                if (dVal != ps.catalogCodeHeight)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared quantityHeight as text or "Varies". A single item always yields its
        /// own value as text, since its only comparison is with itself.
        /// </summary>
        public string getQuantitiesHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.quantityHeight;
                if (dVal != ps.quantityHeight)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared optionsHeight as text or "Varies". Unlike getOptionsHeights, this
        /// gives no range, so 1 and 5 yield just "Varies".
        /// </summary>
        public string getOptionsHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.optionsHeight;
                if (dVal != ps.optionsHeight)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared descriptionHeight as text or "Varies". An empty collection and a
        /// collection whose heights are all 0 both return "0".
        /// </summary>
        public string getDescriptionsHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.descriptionHeight;
                if (dVal != ps.descriptionHeight)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared tag1Height as text or "Varies". The result is a display string; a
        /// caller that needs the number must parse it, and "Varies" will not parse as a double.
        /// </summary>
        public string getTag1sHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.tag1Height;
                if (dVal != ps.tag1Height)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared tag2Height as text or "Varies". Items 0.25 and 0.25 return "0.25"
        /// under a dot-decimal culture.
        /// </summary>
        public string getTag2sHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.tag2Height;
                if (dVal != ps.tag2Height)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared tag3Height as text or "Varies". Values computed in different ways may
        /// differ in the last bit and so report "Varies" although they print alike.
        /// </summary>
        public string getTag3sHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.tag3Height;
                if (dVal != ps.tag3Height)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared tag4Height as text or "Varies". Items 3, 3 and 4 are compared in
        /// order against the first, so the third item triggers the return.
        /// </summary>
        public string getTag4sHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.tag4Height;
                if (dVal != ps.tag4Height)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared tag5Height as text or "Varies". The dVal seed of 0 is replaced at
        /// index 0, so it affects the result only when the collection is empty.
        /// </summary>
        public string getTag5sHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.tag5Height;
                if (dVal != ps.tag5Height)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared iText1Height as text or "Varies". With items 2 and 2 the loop
        /// finishes and "2" is returned.
        /// </summary>
        public string getIText1sHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.iText1Height;
                if (dVal != ps.iText1Height)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared iText2Height as text or "Varies". Items are only read here, never
        /// written.
        /// </summary>
        public string getIText2sHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.iText2Height;
                if (dVal != ps.iText2Height)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared iText3Height as text or "Varies". Negative and zero heights are
        /// compared like any others, so -1 and -1 give "-1".
        /// </summary>
        public string getIText3sHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.iText3Height;
                if (dVal != ps.iText3Height)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared iText4Height as text or "Varies". Items 5 and 6 differ, so the second
        /// item ends the scan with "Varies".
        /// </summary>
        public string getIText4sHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.iText4Height;
                if (dVal != ps.iText4Height)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared iText5Height as text or "Varies". The string comes from
        /// double.ToString with no format, so it can carry many digits, such as
        /// "0.3333333333333333".
        /// </summary>
        public string getIText5sHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.iText5Height;
                if (dVal != ps.iText5Height)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared iText6Height as text or "Varies". Casting each element means an
        /// object of another type in the list throws before any string is produced.
        /// </summary>
        public string getIText6sHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.iText6Height;
                if (dVal != ps.iText6Height)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared conn1Height as text or "Varies". For items 1.5, 1.5 and 1.5 every
        /// comparison holds, and "1.5" is returned after the full pass.
        /// </summary>
        public string getConn1sHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.conn1Height;
                if (dVal != ps.conn1Height)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared conn2Height as text or "Varies". A difference at any position, first
        /// or last, gives the same "Varies".
        /// </summary>
        public string getConn2sHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.conn2Height;
                if (dVal != ps.conn2Height)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared conn3Height as text or "Varies". An empty collection gives "0", just
        /// like a list of items all at zero.
        /// </summary>
        public string getConn3sHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.conn3Height;
                if (dVal != ps.conn3Height)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared conn4Height as text or "Varies". Items 10 and 10.0 are the same
        /// double and compare equal, so they return "10".
        /// </summary>
        public string getConn4sHeightStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.conn4Height;
                if (dVal != ps.conn4Height)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// True only when every item has partNumberInvisible set. The first visible item ends the
        /// scan with false, and an empty collection returns true because the loop never runs.
        /// </summary>
        public bool arePartNumbersInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                // List and this.List name the same inherited property, so this loop reads the same
                // items as the height methods.
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.partNumberInvisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has enterpriseCodeInvisible set. With items true, false, true the
        /// second item returns false and the third is never read.
        /// </summary>
        public bool areEnterpriseCodesInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.enterpriseCodeInvisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has catalogCodeInvisible set. A single hidden item gives true, and
        /// a single visible one gives false.
        /// </summary>
        public bool areCatalogCodesInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.catalogCodeInvisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has quantityInvisible set. A mix of hidden and visible items gives
        /// false, the same answer as all visible, so false alone does not mean that every item is
        /// shown.
        /// </summary>
        public bool areQuantitiesInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.quantityInvisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has optionsInvisible set. An empty collection returns true.
        /// </summary>
        public bool areOptionsInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.optionsInvisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has descriptionInvisible set. The scan stops at the first visible
        /// item.
        /// </summary>
        public bool areDescriptionsInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.descriptionInvisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has tag1Invisible set. With items true and true the loop ends
        /// normally and true is returned.
        /// </summary>
        public bool areTag1sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.tag1Invisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has tag2Invisible set. With a visible first item the method returns
        /// false at index 0.
        /// </summary>
        public bool areTag2sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.tag2Invisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has tag3Invisible set. Only a full pass without a visible item
        /// reaches the final true.
        /// </summary>
        public bool areTag3sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.tag3Invisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has tag4Invisible set. The flags are only read, never changed.
        /// </summary>
        public bool areTag4sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.tag4Invisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has tag5Invisible set. Items false and true give false.
        /// </summary>
        public bool areTag5sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.tag5Invisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has iText1Invisible set. An empty collection returns true, since no
        /// item is visible.
        /// </summary>
        public bool areIText1sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.iText1Invisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has iText2Invisible set. The comparison with false means any
        /// visible item ends the loop.
        /// </summary>
        public bool areIText2sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.iText2Invisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has iText3Invisible set. With three hidden items all three are read
        /// before true is returned.
        /// </summary>
        public bool areIText3sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.iText3Invisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has iText4Invisible set. A visible last item still gives false
        /// after all earlier items are read.
        /// </summary>
        public bool areIText4sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.iText4Invisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has iText5Invisible set. Items true and false give false at the
        /// second item.
        /// </summary>
        public bool areIText5sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.iText5Invisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has iText6Invisible set. Each element is cast to psSymbolHIW, as in
        /// every other query.
        /// </summary>
        public bool areIText6sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.iText6Invisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has conn1Invisible set. A single visible item anywhere in the list
        /// makes the result false.
        /// </summary>
        public bool areConn1sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.conn1Invisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has conn2Invisible set. An empty collection returns true.
        /// </summary>
        public bool areConn2sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.conn2Invisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has conn3Invisible set. The answer depends only on the flags, not
        /// on item order.
        /// </summary>
        public bool areConn3sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.conn3Invisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// True when every item has conn4Invisible set. Items true, true and false return false at
        /// the third item.
        /// </summary>
        public bool areConn4sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)List[i];
                if (ps.conn4Invisible == false) return false;
            }
            return true;
        }
        /// <summary>
        /// Same minimum, midpoint and maximum scan as the height methods, applied to
        /// partNumberWidthFactor. Factors 0.8, 1.0 and 1.2 give { 0.8, 1.0, 1.2 }, and an empty
        /// collection gives { 0, 0, 0 }.
        /// </summary>
        public double[] getPartNumbersWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.partNumberWidthFactor;
                    h[2] = ps.partNumberWidthFactor;
                }
                else if (ps.partNumberWidthFactor < h[0])
                {
                    h[0] = ps.partNumberWidthFactor;
                }
                else if (ps.partNumberWidthFactor > h[2])
                {
                    h[2] = ps.partNumberWidthFactor;
                }
            }
            // The midpoint again uses only the final ends; for factors 1 and 2 it is 1.5.
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans enterpriseCodeWidthFactor. Factors 1 and 1 give { 1, 1, 1 }.
        /// </summary>
        public double[] getEnterpriseCodesWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.enterpriseCodeWidthFactor;
                    h[2] = ps.enterpriseCodeWidthFactor;
                }
                else if (ps.enterpriseCodeWidthFactor < h[0])
                {
                    h[0] = ps.enterpriseCodeWidthFactor;
                }
                else if (ps.enterpriseCodeWidthFactor > h[2])
                {
                    h[2] = ps.enterpriseCodeWidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans catalogCodeWidthFactor. Factors 0.5 and 1.5 give { 0.5, 1, 1.5 } whatever their
        /// order.
        /// </summary>
        public double[] getCatalogCodesWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.catalogCodeWidthFactor;
                    h[2] = ps.catalogCodeWidthFactor;
                }
                else if (ps.catalogCodeWidthFactor < h[0])
                {
                    h[0] = ps.catalogCodeWidthFactor;
                }
                else if (ps.catalogCodeWidthFactor > h[2])
                {
                    h[2] = ps.catalogCodeWidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans quantityWidthFactor. A zero factor takes part like any other value, so 0 and 1
        /// give { 0, 0.5, 1 }.
        /// </summary>
        public double[] getQuantitiesWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.quantityWidthFactor;
                    h[2] = ps.quantityWidthFactor;
                }
                else if (ps.quantityWidthFactor < h[0])
                {
                    h[0] = ps.quantityWidthFactor;
                }
                else if (ps.quantityWidthFactor > h[2])
                {
                    h[2] = ps.quantityWidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans optionsWidthFactor. Factors 1, 1 and 3 give { 1, 2, 3 }, with the midpoint taken
        /// from the extremes only.
        /// </summary>
        public double[] getOptionsWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.optionsWidthFactor;
                    h[2] = ps.optionsWidthFactor;
                }
                else if (ps.optionsWidthFactor < h[0])
                {
                    h[0] = ps.optionsWidthFactor;
                }
                else if (ps.optionsWidthFactor > h[2])
                {
                    h[2] = ps.optionsWidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans descriptionWidthFactor. A single item of 0.75 fills all three slots with 0.75.
        /// </summary>
        public double[] getDescriptionsWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.descriptionWidthFactor;
                    h[2] = ps.descriptionWidthFactor;
                }
                else if (ps.descriptionWidthFactor < h[0])
                {
                    h[0] = ps.descriptionWidthFactor;
                }
                else if (ps.descriptionWidthFactor > h[2])
                {
                    h[2] = ps.descriptionWidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans tag1WidthFactor. Factors 2, 1 and 3 give { 1, 2, 3 }: 1 lowers the minimum and
        /// then 3 raises the maximum.
        /// </summary>
        public double[] getTag1sWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.tag1WidthFactor;
                    h[2] = ps.tag1WidthFactor;
                }
                else if (ps.tag1WidthFactor < h[0])
                {
                    h[0] = ps.tag1WidthFactor;
                }
                else if (ps.tag1WidthFactor > h[2])
                {
                    h[2] = ps.tag1WidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans tag2WidthFactor. Each call returns a new array that the caller may change freely.
        /// </summary>
        public double[] getTag2sWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.tag2WidthFactor;
                    h[2] = ps.tag2WidthFactor;
                }
                else if (ps.tag2WidthFactor < h[0])
                {
                    h[0] = ps.tag2WidthFactor;
                }
                else if (ps.tag2WidthFactor > h[2])
                {
                    h[2] = ps.tag2WidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans tag3WidthFactor. Factors 1.25 and 1.75 give { 1.25, 1.5, 1.75 }.
        /// </summary>
        public double[] getTag3sWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.tag3WidthFactor;
                    h[2] = ps.tag3WidthFactor;
                }
                else if (ps.tag3WidthFactor < h[0])
                {
                    h[0] = ps.tag3WidthFactor;
                }
                else if (ps.tag3WidthFactor > h[2])
                {
                    h[2] = ps.tag3WidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans tag4WidthFactor. A later factor equal to either end leaves the array unchanged.
        /// </summary>
        public double[] getTag4sWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.tag4WidthFactor;
                    h[2] = ps.tag4WidthFactor;
                }
                else if (ps.tag4WidthFactor < h[0])
                {
                    h[0] = ps.tag4WidthFactor;
                }
                else if (ps.tag4WidthFactor > h[2])
                {
                    h[2] = ps.tag4WidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans tag5WidthFactor. Factors 4 and 0.5 give { 0.5, 2.25, 4 }.
        /// </summary>
        public double[] getTag5sWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.tag5WidthFactor;
                    h[2] = ps.tag5WidthFactor;
                }
                else if (ps.tag5WidthFactor < h[0])
                {
                    h[0] = ps.tag5WidthFactor;
                }
                else if (ps.tag5WidthFactor > h[2])
                {
                    h[2] = ps.tag5WidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans iText1WidthFactor. An empty collection and a collection of zero factors both give
        /// { 0, 0, 0 }.
        /// </summary>
        public double[] getIText1sWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.iText1WidthFactor;
                    h[2] = ps.iText1WidthFactor;
                }
                else if (ps.iText1WidthFactor < h[0])
                {
                    h[0] = ps.iText1WidthFactor;
                }
                else if (ps.iText1WidthFactor > h[2])
                {
                    h[2] = ps.iText1WidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans iText2WidthFactor. Factors 1, 1 and 1 leave both ends at the seed value and return
        /// { 1, 1, 1 }.
        /// </summary>
        public double[] getIText2sWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.iText2WidthFactor;
                    h[2] = ps.iText2WidthFactor;
                }
                else if (ps.iText2WidthFactor < h[0])
                {
                    h[0] = ps.iText2WidthFactor;
                }
                else if (ps.iText2WidthFactor > h[2])
                {
                    h[2] = ps.iText2WidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans iText3WidthFactor. Factors 0.9 and 1.1 give a midpoint of about 1.0, subject to
        /// ordinary double rounding.
        /// </summary>
        public double[] getIText3sWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.iText3WidthFactor;
                    h[2] = ps.iText3WidthFactor;
                }
                else if (ps.iText3WidthFactor < h[0])
                {
                    h[0] = ps.iText3WidthFactor;
                }
                else if (ps.iText3WidthFactor > h[2])
                {
                    h[2] = ps.iText3WidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans iText4WidthFactor. The slot order matches every other array method: minimum,
        /// midpoint, maximum.
        /// </summary>
        public double[] getIText4sWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.iText4WidthFactor;
                    h[2] = ps.iText4WidthFactor;
                }
                else if (ps.iText4WidthFactor < h[0])
                {
                    h[0] = ps.iText4WidthFactor;
                }
                else if (ps.iText4WidthFactor > h[2])
                {
                    h[2] = ps.iText4WidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans iText5WidthFactor. Factors 3, 5 and 4 give { 3, 4, 5 }; the last item lies inside
        /// the range and changes nothing.
        /// </summary>
        public double[] getIText5sWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.iText5WidthFactor;
                    h[2] = ps.iText5WidthFactor;
                }
                else if (ps.iText5WidthFactor < h[0])
                {
                    h[0] = ps.iText5WidthFactor;
                }
                else if (ps.iText5WidthFactor > h[2])
                {
                    h[2] = ps.iText5WidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans iText6WidthFactor. The items are only read, so repeated calls return the same
        /// values until the list changes.
        /// </summary>
        public double[] getIText6sWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.iText6WidthFactor;
                    h[2] = ps.iText6WidthFactor;
                }
                else if (ps.iText6WidthFactor < h[0])
                {
                    h[0] = ps.iText6WidthFactor;
                }
                else if (ps.iText6WidthFactor > h[2])
                {
                    h[2] = ps.iText6WidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans conn1WidthFactor. Factors 2 and 2.5 give { 2, 2.25, 2.5 }.
        /// </summary>
        public double[] getConn1sWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.conn1WidthFactor;
                    h[2] = ps.conn1WidthFactor;
                }
                else if (ps.conn1WidthFactor < h[0])
                {
                    h[0] = ps.conn1WidthFactor;
                }
                else if (ps.conn1WidthFactor > h[2])
                {
                    h[2] = ps.conn1WidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans conn2WidthFactor. Negative factors are not filtered, so -1 and 1 give { -1, 0, 1
        /// }.
        /// </summary>
        public double[] getConn2sWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.conn2WidthFactor;
                    h[2] = ps.conn2WidthFactor;
                }
                else if (ps.conn2WidthFactor < h[0])
                {
                    h[0] = ps.conn2WidthFactor;
                }
                else if (ps.conn2WidthFactor > h[2])
                {
                    h[2] = ps.conn2WidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans conn3WidthFactor. Factors 1 and 9 give { 1, 5, 9 }.
        /// </summary>
        public double[] getConn3sWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.conn3WidthFactor;
                    h[2] = ps.conn3WidthFactor;
                }
                else if (ps.conn3WidthFactor < h[0])
                {
                    h[0] = ps.conn3WidthFactor;
                }
                else if (ps.conn3WidthFactor > h[2])
                {
                    h[2] = ps.conn3WidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }
        /// <summary>
        /// Scans conn4WidthFactor. Factors 6, 2 and 8 give { 2, 5, 8 } after the second item lowers
        /// the minimum and the third raises the maximum.
        /// </summary>
        public double[] getConn4sWidthFactors()
        {
            double[] h = new double[3];
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                {
                    h[0] = ps.conn4WidthFactor;
                    h[2] = ps.conn4WidthFactor;
                }
                else if (ps.conn4WidthFactor < h[0])
                {
                    h[0] = ps.conn4WidthFactor;
                }
                else if (ps.conn4WidthFactor > h[2])
                {
                    h[2] = ps.conn4WidthFactor;
                }
            }
            h[1] = (h[0] + h[2]) / 2;
            return h;
        }

        /// <summary>
        /// Returns partNumberWidthFactor as text when every item matches the first exactly, and
        /// "Varies" otherwise. An empty collection returns "0". Here the comparison sits in an else
        /// branch, so index 0 only seeds dVal and is not compared with itself.
        /// </summary>
        public string getPartNumbersWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                // Factors 1.0, 1.0 and 0.9 give "Varies" at the third item, while 1.0 and 1.0 give
                // "1" because ToString drops the trailing zero.
                if (i == 0)
                    dVal = ps.partNumberWidthFactor;
                else if (dVal != ps.partNumberWidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared enterpriseCodeWidthFactor as text or "Varies". The text follows the
        /// current culture, so 0.8 may read "0,8".
        /// </summary>
        public string getEnterpriseCodesWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.enterpriseCodeWidthFactor;
                else if (dVal != ps.enterpriseCodeWidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared catalogCodeWidthFactor as text or "Varies". No tolerance is applied,
        /// so nearly equal factors still report "Varies".
        /// </summary>
        public string getCatalogCodesWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.catalogCodeWidthFactor;
                else if (dVal != ps.catalogCodeWidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared quantityWidthFactor as text or "Varies". A single item returns its
        /// own factor as text.
        /// </summary>
        public string getQuantitiesWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.quantityWidthFactor;
                else if (dVal != ps.quantityWidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared optionsWidthFactor as text or "Varies". Factors 1 and 2 give
        /// "Varies", where getOptionsWidthFactors would give { 1, 1.5, 2 }.
        /// </summary>
        public string getOptionsWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.optionsWidthFactor;
                else if (dVal != ps.optionsWidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared descriptionWidthFactor as text or "Varies". The scan stops at the
        /// first mismatch.
        /// </summary>
        public string getDescriptionsWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.descriptionWidthFactor;
                else if (dVal != ps.descriptionWidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared tag1WidthFactor as text or "Varies". An empty collection gives "0",
        /// like a list of zero factors.
        /// </summary>
        public string getTag1sWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.tag1WidthFactor;
                else if (dVal != ps.tag1WidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared tag2WidthFactor as text or "Varies". Factors 1.5 and 1.5 return "1.5"
        /// under a dot-decimal culture.
        /// </summary>
        public string getTag2sWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.tag2WidthFactor;
                else if (dVal != ps.tag2WidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared tag3WidthFactor as text or "Varies". "Varies" is a literal string, so
        /// callers tell the cases apart by comparing with it.
        /// </summary>
        public string getTag3sWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.tag3WidthFactor;
                else if (dVal != ps.tag3WidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared tag4WidthFactor as text or "Varies". Items after the first difference
        /// are not read.
        /// </summary>
        public string getTag4sWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.tag4WidthFactor;
                else if (dVal != ps.tag4WidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared tag5WidthFactor as text or "Varies". Factors 2, 2 and 2 run the whole
        /// loop and return "2".
        /// </summary>
        public string getTag5sWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.tag5WidthFactor;
                else if (dVal != ps.tag5WidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared iText1WidthFactor as text or "Varies". The initial 0 in dVal shows
        /// only for an empty collection.
        /// </summary>
        public string getIText1sWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.iText1WidthFactor;
                else if (dVal != ps.iText1WidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared iText2WidthFactor as text or "Varies". Factors 1 and 1.0000001 give
        /// "Varies".
        /// </summary>
        public string getIText2sWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.iText2WidthFactor;
                else if (dVal != ps.iText2WidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared iText3WidthFactor as text or "Varies". The items are only read, never
        /// written.
        /// </summary>
        public string getIText3sWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.iText3WidthFactor;
                else if (dVal != ps.iText3WidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared iText4WidthFactor as text or "Varies". Factors 0.7 and 0.7 give
        /// "0.7".
        /// </summary>
        public string getIText4sWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.iText4WidthFactor;
                else if (dVal != ps.iText4WidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared iText5WidthFactor as text or "Varies". The result does not depend on
        /// item order, since every item is compared with the same first value.
        /// </summary>
        public string getIText5sWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.iText5WidthFactor;
                else if (dVal != ps.iText5WidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared iText6WidthFactor as text or "Varies". A different second item
        /// returns at once.
        /// </summary>
        public string getIText6sWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.iText6WidthFactor;
                else if (dVal != ps.iText6WidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared conn1WidthFactor as text or "Varies". Factors 3 and 3 give "3".
        /// </summary>
        public string getConn1sWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.conn1WidthFactor;
                else if (dVal != ps.conn1WidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared conn2WidthFactor as text or "Varies". An empty collection returns
        /// "0".
        /// </summary>
        public string getConn2sWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.conn2WidthFactor;
                else if (dVal != ps.conn2WidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared conn3WidthFactor as text or "Varies". Each element is cast to
        /// psSymbolHIW as it is read.
        /// </summary>
        public string getConn3sWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.conn3WidthFactor;
                else if (dVal != ps.conn3WidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the shared conn4WidthFactor as text or "Varies". Factors 1, 1 and 2 give
        /// "Varies" at the third item.
        /// </summary>
        public string getConn4sWidthFactorStringValue()
        {
            double dVal = 0;
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (i == 0)
                    dVal = ps.conn4WidthFactor;
                else if (dVal != ps.conn4WidthFactor)
                    return "Varies";
            }
            return dVal.ToString();
        }
        /// <summary>
        /// Returns the partNumber shared by the items, or "Varies" once a value differs from the
        /// first non-empty one. An empty v means no value has been chosen yet, so leading empty
        /// part numbers are skipped: "", "A", "A" gives "A", while "A", "", "A" gives "Varies"
        /// because the empty value now differs from "A". An empty collection, or one where every
        /// partNumber is empty, returns "".
        /// </summary>
        public string partNumbersValues()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                // If the value taken here is null, v no longer equals "", so later items are
                // compared with null. A non-null value then gives "Varies", and items that are all
                // null return null.
                if (v == "") v = ps.partNumber;
                else
                    if (v != ps.partNumber) return "Varies";
            }
            // String comparison with != is ordinal and case-sensitive, so "ab" and "AB" count as
            // different and give "Varies".
            return v;
        }
        /// <summary>
        /// Returns the shared enterpriseCode or "Varies" under the same empty-means-unset rule.
        /// Codes "X1", "X1" give "X1", and "", "X1" also give "X1".
        /// </summary>
        public string enterpriseCodeValues()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.enterpriseCode;
                else
                    if (v != ps.enterpriseCode) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared catalogCode or "Varies". Codes "C", "C" and "c" give "Varies" because
        /// the comparison is case-sensitive.
        /// </summary>
        public string catalogCodeValues()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.catalogCode;
                else
                    if (v != ps.catalogCode) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared quantity string or "Varies". Quantities are compared as text, so "1"
        /// and "1.0" count as different.
        /// </summary>
        public string quantityValues()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.quantity;
                else
                    if (v != ps.quantity) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared options string or "Varies". Options "", "", "opt" give "opt" because
        /// the two leading empty values are skipped.
        /// </summary>
        public string optionsValues()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.options;
                else
                    if (v != ps.options) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared description or "Varies". Trailing spaces count, so "Pump" and "Pump "
        /// give "Varies".
        /// </summary>
        public string descriptionValues()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.description;
                else
                    if (v != ps.description) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared tag1 or "Varies". "T" followed by "" gives "Varies", because the
        /// empty value is compared once v holds "T".
        /// </summary>
        public string tag1Values()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.tag1;
                else
                    if (v != ps.tag1) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared tag2 or "Varies". An empty collection returns the empty string.
        /// </summary>
        public string tag2Values()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.tag2;
                else
                    if (v != ps.tag2) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared tag3 or "Varies". A single item returns its own tag3, even when it is
        /// empty or null.
        /// </summary>
        public string tag3Values()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.tag3;
                else
                    if (v != ps.tag3) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared tag4 or "Varies". Tags "A", "A", "B" give "Varies" at the third item.
        /// </summary>
        public string tag4Values()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.tag4;
                else
                    if (v != ps.tag4) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared tag5 or "Varies". Tags "", "Z" and "Z" give "Z".
        /// </summary>
        public string tag5Values()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.tag5;
                else
                    if (v != ps.tag5) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared iText1 or "Varies". The result can be a real iText1 value, "", null
        /// or "Varies", so an item whose iText1 is the literal "Varies" looks the same as a
        /// mismatch.
        /// </summary>
        public string iText1Values()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.iText1;
                else
                    if (v != ps.iText1) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared iText2 or "Varies". Values are compared in order against the first
        /// non-empty one.
        /// </summary>
        public string iText2Values()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.iText2;
                else
                    if (v != ps.iText2) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared iText3 or "Varies". Values "x" and "x" return "x".
        /// </summary>
        public string iText3Values()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.iText3;
                else
                    if (v != ps.iText3) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared iText4 or "Varies". "a", "" gives "Varies", while "", "a" gives "a".
        /// </summary>
        public string iText4Values()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.iText4;
                else
                    if (v != ps.iText4) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared iText5 or "Varies". Items after the first difference are not read.
        /// </summary>
        public string iText5Values()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.iText5;
                else
                    if (v != ps.iText5) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared iText6 or "Varies". The items are only read, never changed.
        /// </summary>
        public string iText6Values()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.iText6;
                else
                    if (v != ps.iText6) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared conn1 or "Varies". Conn values "P1" and "P2" give "Varies".
        /// </summary>
        public string conn1Values()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.conn1;
                else
                    if (v != ps.conn1) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared conn2 or "Varies". An all-empty collection returns "", just like an
        /// empty collection.
        /// </summary>
        public string conn2Values()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.conn2;
                else
                    if (v != ps.conn2) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared conn3 or "Varies". A null first value followed by "Q" gives "Varies".
        /// </summary>
        public string conn3Values()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.conn3;
                else
                    if (v != ps.conn3) return "Varies";
            }
            return v;
        }
        /// <summary>
        /// Returns the shared conn4 or "Varies". Values "", "", "" run the full loop and return "".
        /// </summary>
        public string conn4Values()
        {
            string v = "";
            for (int i = 0; i < this.List.Count; i++)
            {
                psSymbolHIW ps = (psSymbolHIW)this.List[i];
                if (v == "") v = ps.conn4;
                else
                    if (v != ps.conn4) return "Varies";
            }
            return v;
        }
    }
}
