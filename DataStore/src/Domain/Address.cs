using System;

namespace DataStore.Domain {
    /// <summary>
    /// Address details capturing class.
    /// </summary>
    [Serializable]
    public class Address {
        // The class fields.
        private Guid id;
        private string description;
        private string street;
        private string district;
        private string city;
        private string county;
        private string postalCode;
        private string complements;
        private string neighbourhood;
        private string municipality;
        private string state;
        private string apartment;
        private Country country;

        /// <summary>
        /// Gets or sets the unique identifier of current address.
        /// </summary>
        public virtual Guid Id {
            // The identifier stays Guid.Empty until it is assigned, either by the caller or when
            // the mapper saves the record.
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the name given to this address instance.
        /// </summary>
        public virtual string Description {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Gets or sets the street name.
        /// </summary>
        public virtual string Street {
            get { return street; }
            set { street = value; }
        }

        /// <summary>
        /// Gets or sets the district name.
        /// </summary>
        public virtual string District {
            get { return district; }
            set { district = value; }
        }

        /// <summary>
        /// Gets or sets the city name.
        /// </summary>
        public virtual string City {
            get { return city; }
            set { city = value; }
        }

        /// <summary>
        /// Gets or sets the county name.
        /// </summary>
        public virtual string County {
            get { return county; }
            set { county = value; }
        }

        /// <summary>
        /// Gets or sets the postal code.
        /// </summary>
        public virtual string PostalCode {
            get { return postalCode; }
            set { postalCode = value; }
        }

        /// <summary>
        /// Gets or sets the address extra information.
        /// </summary>
        public virtual string Complements {
            get { return complements; }
            set { complements = value; }
        }

        /// <summary>
        /// Gets or sets the neighbourhood name.
        /// </summary>
        public virtual string Neighbourhood {
            get { return neighbourhood; }
            set { neighbourhood = value; }
        }

        /// <summary>
        /// Gets or sets the municipality name.
        /// </summary>
        public virtual string Municipality {
            get { return municipality; }
            set { municipality = value; }
        }

        /// <summary>
        /// Gets or sets the state name for this address.
        /// </summary>
        public virtual string State {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Gets or sets the apartment number.
        /// </summary>
        public virtual string Apartment {
            get { return apartment; }
            set { apartment = value; }
        }

        /// <summary>
        /// Gets or sets the country of current address.
        /// </summary>
        public virtual Country Country {
            // This is a reference to another mapped entity rather than a copied value, so it may
            // be a proxy until it is first accessed.
            get { return country; }
            set { country = value; }
        }
    } // class
} // ns
