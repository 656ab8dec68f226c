#!/usr/bin/env bash
# A throwaway Dovecot IMAP server on 127.0.0.1:10143 (plain/STARTTLS) and 10993 (TLS, the machine's
# snakeoil certificate), for the IMAP migration's tests and tries. Any address logs in with the
# password "secret"; each address gets its own empty mailbox under DIR/mail.
#   tests/dovecot/dovecot.sh start DIR    (makes DIR, writes DIR/dovecot.conf, starts the server)
#   tests/dovecot/dovecot.sh stop DIR
# Needs dovecot-imapd and ssl-cert from Debian, run as root (mail processes run as nobody).
set -eu
cmd=${1:?start or stop}; dir=${2:?directory}
mkdir -p "$dir"; dir=$(cd "$dir" && pwd)
case "$cmd" in
start)
  if (exec 3<>/dev/tcp/127.0.0.1/10143) 2>/dev/null; then echo "something already listens on 127.0.0.1:10143; using it" >&2; exit 0; fi
  mkdir -p "$dir/run" "$dir/state" "$dir/mail"
  chmod 755 "$dir"   # the mail processes run as nobody and must reach DIR/mail (mktemp -d makes DIR 700)
  chown nobody:nogroup "$dir/mail"
  cat > "$dir/dovecot.conf" <<CONF
base_dir = $dir/run
state_dir = $dir/state
log_path = $dir/dovecot.log
protocols = imap
listen = 127.0.0.1
disable_plaintext_auth = no
auth_mechanisms = plain login
ssl = yes
ssl_cert = </etc/ssl/certs/ssl-cert-snakeoil.pem
ssl_key = </etc/ssl/private/ssl-cert-snakeoil.key
default_login_user = dovenull
default_internal_user = dovecot
passdb {
  driver = static
  args = password=secret
}
userdb {
  driver = static
  args = uid=nobody gid=nogroup home=$dir/mail/%u
}
mail_location = maildir:~/Maildir:LAYOUT=fs
namespace inbox {
  inbox = yes
  separator = /
}
# no growing delay after failed logins from the same address (tests try a wrong password)
service anvil {
  unix_listener anvil-auth-penalty {
    mode = 0
  }
}
service imap-login {
  inet_listener imap {
    address = 127.0.0.1
    port = 10143
  }
  inet_listener imaps {
    address = 127.0.0.1
    port = 10993
    ssl = yes
  }
}
CONF
  dovecot -c "$dir/dovecot.conf"
  for _ in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/10143) 2>/dev/null && exit 0; sleep 0.1; done
  echo "dovecot did not come up; see $dir/dovecot.log" >&2; exit 1 ;;
stop)
  [ -f "$dir/run/master.pid" ] || exit 0
  doveadm -c "$dir/dovecot.conf" stop
  for _ in $(seq 50); do [ -f "$dir/run/master.pid" ] || exit 0; sleep 0.1; done ;;
*) echo "usage: $0 start|stop DIR" >&2; exit 2 ;;
esac
